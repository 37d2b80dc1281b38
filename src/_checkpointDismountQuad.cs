using UnityEngine;

public class _checkpointDismountQuad : _checkpoint
{

	public Vector3 quadPos;
	public Vector3 quadRot;
	public Vector3 playerPos;
	public Vector3 playerRot;
	public bool playerCanRemount;

	public _checkpointDismountQuad()
	{

	}
    
	public override void AdditionalActions()
	{
		//find the quad
		GameObject quad = GameObject.FindGameObjectWithTag("quad");
		//turn quad off
		quad.GetComponent<_atv>().TurnOff();

		//move quad
		quad.transform.position = quadPos;
		quad.transform.localEulerAngles = quadRot;

		//move player
		GameObject player = GameObject.FindGameObjectWithTag ("mainPlayer");
		player.transform.position = playerPos;
		player.transform.localEulerAngles = playerRot;

        //make player able or un-able to re-mount quad
        if (!playerCanRemount)
	    {
	        player.GetComponent<_player>().CanGetOnQuad = false;
	    }
        
	}

}
