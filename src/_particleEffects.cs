/*
 * Spawns particle effect prefabs indexed by particleType and keeps the latest clone of each type
 * so it can be moved later. Update keeps the stunned effect following the quad-tagged object's
 * position and rotation.
 */
using UnityEngine;


public class _particleEffects : MonoBehaviour
{
    public enum particleType { starburst, stunned, stars, bloodsplat, targeted, shocked, cowpatSlip, quadImpact, poisoned };
	public GameObject[]	effectPrefabs;
	GameObject[]		clones;

	// Use this for initialization
	void Start ()
	{
		// One clone slot per prefab, matched to particleType by index.
		clones = new GameObject[effectPrefabs.Length];
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Update if the quad-bike already placed
		if (clones[(int)particleType.stunned] != null)
		{
			GameObject quad = GameObject.FindGameObjectWithTag("quad");
			clones[(int)particleType.stunned].transform.position = quad.transform.position;
			clones[(int)particleType.stunned].transform.rotation = quad.transform.rotation;
		}
	}

	public void	PlayParticleEffect(particleType _type, Vector3 _position, Quaternion _rotation)
	{
		int type = (int)_type;
		clones[type] = Instantiate(effectPrefabs[type], _position, _rotation);
	}

	public void	PositionParticleEffect(particleType _type, Vector3 _position, Vector3 _rotation)
	{
		int type = (int)_type;
		// Does nothing if that type has not been played yet.
		if (clones[type] != null)
		{
			clones[type].transform.position = _position;
			clones[type].transform.eulerAngles = _rotation;
		}
	}
}
