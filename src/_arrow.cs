using UnityEngine;

public class _arrow : MonoBehaviour {

	public int checkpointID;

	// Use this for initialization
	void Start () {
	
		// Only checkpoint 0's arrow shows at start.
		if(checkpointID == 0)
			gameObject.SetActive(true);
		else 
			gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
