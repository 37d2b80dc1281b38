/*
 * At start, stops this collider colliding with each listed collider, leaving other collisions
 * intact.
 */
using UnityEngine;

public class _invisibleWall : MonoBehaviour {

	public Collider[] objectsToIgnore;

	// Use this for initialization
	void Start ()
	{
		foreach (Collider c in objectsToIgnore)
			Physics.IgnoreCollision(GetComponent<Collider>(), c);
	}
}
