/*
 * Flashes the attached Light like lightning at random intervals, then plays a thunder clip shortly
 * after each flash.
 */
using UnityEngine;
using System.Collections;

public class FX_Lightning : MonoBehaviour 
{		
	public Color _colour = new Color(0.5f, 0.9f, 1.0f);
	public float _intensity = 2.6f;
	public float minInterval = 3.0f;
	public float maxInterval = 12.0f;
	Color baseColour;
	float baseIntensity;

	public AudioClip thunderclap;
	public float thunderVolume = 1f;
	AudioSource audio;


	void Start() 
	{
		// The Light's starting colour and intensity are saved so each flash can restore them
		// afterwards.
		baseColour = GetComponent<Light>().color;
		baseIntensity = GetComponent<Light>().intensity;

		audio = gameObject.AddComponent <AudioSource> ();
		audio.clip = thunderclap;
		audio.volume = thunderVolume;
		StartCoroutine(Do_Lightning());
	}

	IEnumerator Do_Lightning()
	{
			while(true)
			{
				// The gap between strikes is a random float between minInterval and maxInterval, 3
				// to 12 seconds by default.
				yield return new WaitForSeconds(Random.Range(minInterval, maxInterval));

				GetComponent<Light>().color = _colour;
				GetComponent<Light>().intensity = _intensity;

				// The flash peaks at _intensity, dips to 30%, rises to 60%, then restores after
				// 0.75 s; with the default 2.6 that is 2.6, 0.78, 1.56.
				yield return new WaitForSeconds(0.15F);
				GetComponent<Light>().intensity =_intensity * 0.3f;

				yield return new WaitForSeconds(0.2F);
				GetComponent<Light>().intensity =_intensity * 0.6f;

				yield return new WaitForSeconds(0.4F);	
				GetComponent<Light>().color = baseColour;
				GetComponent<Light>().intensity = baseIntensity;

				// Thunder lags the flash by a random 0.2 to 1.2 seconds.
				yield return new WaitForSeconds(Random.Range(0.2f, 1.2f));
				audio.Play ();
			}

	}
}
