/*
 * Plays sound effects from an array of AudioSources indexed by soundFXType, plus an ambience
 * source. The array order must match the enum values, with slot 0 standing for none, which
 * PlaySoundEffect and StopSoundEffect skip. The on and off methods set one volume across all
 * sources.
 */
using UnityEngine;

public class _soundfx : MonoBehaviour
{
    public enum soundFXType{
        none=0,
        cowpatSplat=1,
        hammering=2,
        checkpoint=3,
        buttonClick=4,
        spadeDig=5,
        bodyThud=6,
        waterSplash=7,
        quadCollision=8,
        uhoh=9,
        highPressureHose=10,
        wasps=11
    }

    public AudioSource[] audioClips;
    public AudioSource ambience;

    public float clipVolume;
	// Use this for initialization
	void Start ()
    {
        TurnOnSoundFX();
        ambience.Play();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void PlaySoundEffect(soundFXType _toPlay)
    {
        if (_toPlay != soundFXType.none)
        {
            int index = (int)_toPlay;
            // A clip that is already playing is left alone rather than restarted. PlayButtonClick,
            // by contrast, restarts the click every time.
            if (!audioClips[index].isPlaying)
                audioClips[index].Play();
        }
    }

    public void StopSoundEffect(soundFXType _toStop)
    {
        if (_toStop != soundFXType.none){
            int index = (int)_toStop;
            audioClips[index].Stop();
        }
    }

    public void PlayButtonClick(){
        audioClips[(int)(soundFXType.buttonClick)].Play();
    }

    public void TurnOffSoundFX(){
        
        // Null slots in the array are skipped.
        foreach(AudioSource audio in audioClips){
            if (audio != null)
            audio.volume = 0;
        }
        ambience.volume = 0;
    }

    public void TurnOnSoundFX(){
        
        foreach(AudioSource audio in audioClips){
            if (audio != null)
            audio.volume = clipVolume;
        }
        ambience.volume = clipVolume;
    }
}
