using UnityEngine;

public class _restart : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Debug.Log("restart was pressed");
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
