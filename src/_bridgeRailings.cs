using UnityEngine;

public class _bridgeRailings : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Passing false deactivates this object, including this script.
	/// </summary>
	public void TurnOn (bool _turnOn)
	{
		gameObject.SetActive (_turnOn);
	}
}
