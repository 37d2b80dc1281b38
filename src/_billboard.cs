/*
 * Turns the object each frame to face the main camera.
 */
using UnityEngine;

public class _billboard : MonoBehaviour {

	void Start () {
	
	}

	void LateUpdate () {
		transform.LookAt(Camera.main.transform.position, -Vector3.up);
	}
}
