/*
 * A checkpoint whose extra action plays a hammering sound and shows its assigned bridge railings.
 */
using UnityEngine;

public class _bridgeRailingsCheckpoint : _checkpoint
{
	public GameObject bridgeRailings;

	public override void AdditionalActions ()
	{
		
		GameObject audio = GameObject.FindGameObjectWithTag ("audio");
		_soundfx soundFX = audio.GetComponent<_soundfx> ();
		soundFX.PlaySoundEffect (_soundfx.soundFXType.hammering);
			
		
		bridgeRailings.SetActive (true);
	}
}
