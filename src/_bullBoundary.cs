using UnityEngine;

/// <summary>
/// Forwards boundary triggers to the bull. Any collider leaving calls Untriggered, even ones
/// Triggered ignored.
/// </summary>
public class _bullBoundary : MonoBehaviour {

	public GameObject bull;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other) {
		bull.GetComponent<_bull> ().Triggered (other);
	}

	void OnTriggerExit (Collider other) {
		bull.GetComponent<_bull> ().Untriggered ();
	}
}
