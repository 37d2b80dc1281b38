/*
 * Trigger volume that switches to a special song when any collider enters and back to the level's
 * song when it leaves. It finds the music player by the "audio" tag on each call.
 */
using UnityEngine;

public class _musicBoundary : MonoBehaviour
{
    public int level;
    public _musicFX.songName musicToPlay;

	void OnTriggerEnter(Collider other)
	{
		GameObject audio = GameObject.FindGameObjectWithTag("audio");

		_musicFX music = audio.GetComponent<_musicFX>();
		music.PlaySpecialMusic(musicToPlay);
	}

	void OnTriggerExit(Collider other)
	{
		GameObject audio = GameObject.FindGameObjectWithTag("audio");

		_musicFX music = audio.GetComponent<_musicFX>();
		music.StopSpecialMusic(level);
	}
}
