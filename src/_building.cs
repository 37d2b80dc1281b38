/*
 * Shows a building's cutaway model in place of the full one while the walking player, quad or
 * tractor is inside this trigger, and restores the full model on exit and at start. Each entry or
 * exit by any of those tags flips the pair, however many are still inside.
 */
using UnityEngine;

public class _building : MonoBehaviour {
	public GameObject full;
	public GameObject cutaway;

	// Use this for initialization
	void Start () {
		full.SetActive (true);
		cutaway.SetActive (false);
	}

	void OnTriggerEnter(Collider _other){
		if (_other.CompareTag("mainPlayer") ||
			_other.CompareTag("quad") || 
			_other.CompareTag("tractor")) {
			full.SetActive (false);
			cutaway.SetActive (true);
		}
	}

	void OnTriggerExit(Collider _other){
		if (_other.CompareTag("mainPlayer") ||
			_other.CompareTag("quad") || 
			_other.CompareTag("tractor")) {
			full.SetActive (true);
			cutaway.SetActive (false);
		}
	}
}
