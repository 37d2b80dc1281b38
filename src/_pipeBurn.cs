/*
 * Trigger that, when the main player enters, shows the pipe-burn hazard message and costs a life
 * through the HUD on the gameLogic-tagged object.
 */
using UnityEngine;


public class _pipeBurn : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("mainPlayer"))
		{
			GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");

			// Display hazard message
			gameLogic.GetComponent<_hazardMessageSystem>().DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.pipeBurn);

			_hud Hud = gameLogic.GetComponent<_hud>();
			Hud.LostALife();
		}
	}
}
