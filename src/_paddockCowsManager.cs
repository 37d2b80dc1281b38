using UnityEngine;

public class _paddockCowsManager : MonoBehaviour {
	public GameObject[] cows;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
