/*
 * When the player's collider enters this checkpoint, it awards points at its position, runs the
 * ExtraResponse hook, reports the collision and plays the checkpoint sound.
 */
using UnityEngine;

public class _additionalCheckpoint : _item 
{
	public bool turnGreen;

	public override void ChildStart()
	{
		if(turnGreen)
		{
			gameObject.GetComponent<Renderer>().material.color = Color.green;
		}
	}

	void Update () {
	
	}

	public virtual void playerGotOnQuad()
	{

	}

	void OnTriggerEnter(Collider other) 
	{
		// Only colliders tagged mainPlayer trigger a response.
		if (other.CompareTag ("mainPlayer"))
		{
			_game.Instance.GetComponent <_points> ().AddPoints (transform.position);
			ExtraResponse ();
			CollidedWith (gameObject);
			GameObject audio = GameObject.FindGameObjectWithTag ("audio");
			audio.GetComponent <_soundfx> ().PlaySoundEffect (_soundfx.soundFXType.checkpoint);
		}
	}

	public virtual void ExtraResponse()
	{

	}
}
