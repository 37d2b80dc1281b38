/*
 * Attaches a public integer ID to a GameObject.
 */
using UnityEngine;

public class _waypointID : MonoBehaviour
{
	public int ID;
}
