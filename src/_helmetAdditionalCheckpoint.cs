/*
 * Checkpoint that, as its extra response, flags the quad as helmeted and shows the player's
 * helmet, and hides itself once the player mounts the quad.
 */
using UnityEngine;

public class _helmetAdditionalCheckpoint : _additionalCheckpoint
{
    public GameObject quad;

    public override void ExtraResponse()
    {
        this.quad.GetComponent<_atv>().hasHelmetOn = true;
        GameObject player = GameObject.FindGameObjectWithTag("mainPlayer");
        player.GetComponent<_playerAccessories>().EnableHelmet(true);
    }
	
    public override void playerGotOnQuad()
    {
        base.gameObject.SetActive(false);
    }
}
