/*
 * Hides the renderer of every shed part while the walking player is inside this trigger and shows
 * them again on exit; Start makes sure they begin visible. Only the mainPlayer tag counts, so a
 * quad or tractor leaves the shed drawn.
 */
using UnityEngine;

public class _building2 : MonoBehaviour {
	
	public GameObject[] fullShed;

	// Use this for initialization
	void Start () {
		foreach (GameObject obj in fullShed) {
			obj.GetComponent<MeshRenderer> ().enabled = true;
		}
	}

	void OnTriggerEnter(Collider _other){
		if (_other.CompareTag("mainPlayer")) {
			foreach (GameObject obj in fullShed) {
				obj.GetComponent<MeshRenderer> ().enabled = false;
			}
		}
	}
	
	void OnTriggerExit(Collider _other){
		if (_other.CompareTag("mainPlayer")) {
			foreach (GameObject obj in fullShed) {
				obj.GetComponent<MeshRenderer> ().enabled = true;
			}
		}
	}
}
