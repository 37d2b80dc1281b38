using UnityEngine;


/// <summary>
/// Serializable spawn entry holding a prefab, position and single rotation angle, plus a hidden
/// reference to the spawned instance.
/// </summary>
[System.Serializable]
public class SpawnerData
{
	public GameObject Prefab;
	public Vector3 Position;
	public float Rotation;
	[HideInInspector]public GameObject SpawnedObject;
}
