using UnityEngine;

public class _bridgeRailingsCheckpoint : _checkpoint
{
	public GameObject bridgeRailings;

	/// <summary>
	/// Plays hammering and shows the railings. Needs an object tagged "audio".
	/// </summary>
	public override void AdditionalActions ()
	{
		
		GameObject audio = GameObject.FindGameObjectWithTag ("audio");
		_soundfx soundFX = audio.GetComponent<_soundfx> ();
		soundFX.PlaySoundEffect (_soundfx.soundFXType.hammering);
			
		
		bridgeRailings.SetActive (true);
		Vector3 startPos = new Vector3 (38f, 7.39f, 144.07f);
		Vector3 endPos = new Vector3 (41.9f, 7.39f, 146.48f);
	}
}
