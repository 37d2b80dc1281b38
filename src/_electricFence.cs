/*
 * Electric fence hazard with a wire and a handle, both reached through _electricFencePart
 * colliders. Initialise re-enables both parts and the fence itself. Touching the wire shocks the
 * player, costs a life and shows the fence message. Touching the handle removes the whole fence
 * when destroyAfter is set.
 */
using UnityEngine;

public class _electricFence : _hazard
{

	public GameObject wire;
	public GameObject handle;

	public _electricFence()
	{
	}
    
	public override void Initialise()
	{		
		wire.SetActive(true);
		handle.SetActive(true);
		gameObject.SetActive(true);
	}

	public void PlayerHitHandle()
	{
		if (destroyAfter)
		{
			wire.SetActive(false);
			handle.SetActive(false);
			gameObject.SetActive(false);
		}
	}

	public void PlayerHitWire()
	{
		GameObject player = GameObject.FindGameObjectWithTag("mainPlayer");
		_player playerScript = player.GetComponent<_player>();
		playerScript.HitElectricFenceEffect();

		GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
		_hud hudScript = gameLogic.GetComponent<_hud>();
		hudScript.LostALife();
			
		_hazardMessageSystem messageSystemScript = gameLogic.GetComponent<_hazardMessageSystem>();
		messageSystemScript.DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.electricFence);
	}

	public void QuadHit()
	{

	}
}
