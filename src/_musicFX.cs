/*
 * Plays one song at a time from the songs array, indexed by songName, and tracks it in
 * currentSong. Special music pauses the current song, and StopSpecialMusic switches back to the
 * level's song from levelSongs. While muted, calls still update currentSong without playing it, so
 * UnMuteAll starts the right track.
 */
using UnityEngine;

public class _musicFX : MonoBehaviour {
	public enum songName 
	{ 
		/// <summary>
		/// None is -1 so the other values map to song indices starting at 0.
		/// </summary>
		None = -1, 
		HappyAlley, 
		LifeOfRiley, 
		RoboWestern
	};
	
	public AudioSource[]	songs;
	public float			volume;

	public songName currentSong;
	public songName[]		levelSongs;

	private bool			isMuted;

	// Use this for initialization
	void Start () {
		foreach(AudioSource aSong in songs)
		{
			aSong.volume = volume;
            // Songs keep playing while the AudioListener is paused.
            aSong.ignoreListenerPause = true;
		}
		currentSong = songName.None;
		isMuted = false;
	}
	
	public void PlayLevelSong(int _level)
	{
		// Only switches if the level's song differs, so reloading the same level keeps the track
		// going.
		if(currentSong != levelSongs[_level] && !isMuted)
			PlaySong(levelSongs[_level]);
		if(isMuted)
			currentSong = levelSongs[_level];
	}

	public void PlaySong(songName _song)
	{
		if(currentSong != songName.None)
			songs[(int)currentSong].Stop();
		songs[(int)_song].Play();
		currentSong = _song;
	}

    public void Restart()
    {
        if(isMuted)
            return;
        
        songs[(int)currentSong].Stop();
        songs[(int)currentSong].Play();
    }

	public void PlaySpecialMusic(songName _song)
	{
		if(currentSong != songName.None)
			songs[(int)currentSong].Pause();
		if(!isMuted)
			songs[(int)_song].Play();
		currentSong = _song;
	}

	public void StopSpecialMusic(int _level)
	{
		songs[(int)currentSong].Stop();
		if(!isMuted)
			songs[(int)levelSongs[_level]].Play();
		currentSong = levelSongs[_level];
	}

	public void MuteAll()
	{
		if(currentSong != songName.None)
			songs[(int)currentSong].Pause();
		isMuted = true;
	}

	public void UnMuteAll()
	{
		if(currentSong != songName.None)
			songs[(int)currentSong].Play();
		isMuted = false;
	}
}
