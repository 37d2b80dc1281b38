/*
 * Handles picking up chemicals. It hides the gloves object, and unless the inventory's current
 * item is gloves, it costs the player a life, shows the chemicals hazard message and plays a
 * poisoned effect at the player's position. It then lets the player get back on the quad when one
 * is present, and resets the hint message.
 */
using UnityEngine;

public class _chemicals : _item
{
	public GameObject gloves;
	public bool quadIsPresent;

	public _chemicals ()
	{
	}
    
	public override void ChildStart() {
		canPickUp = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void Extra() {

        GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
        _inventory inventoryScript = gameLogic.GetComponent<_inventory>();

		gloves.SetActive(false);

        GameObject player = GameObject.FindGameObjectWithTag("mainPlayer");

        // Holding any item other than gloves counts as handling the chemicals unprotected.
        if (inventoryScript.currentItem != _game.ItemType.Gloves)
        {
            _hud hudScript = gameLogic.GetComponent<_hud>();
            hudScript.LostALife();
            _hazardMessageSystem messageSystemScript = gameLogic.GetComponent<_hazardMessageSystem>();
            messageSystemScript.DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.chemicals);


            // particle FX
            // poisoned
            gameLogic.GetComponent<_particleEffects>().PlayParticleEffect(_particleEffects.particleType.poisoned, player.transform.position, player.transform.rotation);

        }

		// Re-enables mounting, which a dismount checkpoint may have switched off.
		if (quadIsPresent) {
			player.GetComponent<_player>().CanGetOnQuad = true;

		}

        // reset hint message to point to player
        gameLogic.GetComponent<_hazardMessageSystem>().ResetHintMessage();
    }

}
