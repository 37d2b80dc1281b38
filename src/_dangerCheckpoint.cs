/*
 * Any collider entering the trigger plays the uh-oh sound and deactivates this object, so it fires
 * only once until it is re-enabled.
 */
using UnityEngine;

public class _dangerCheckpoint : MonoBehaviour
{
    
    
    void OnTriggerEnter(Collider other)
    {
        // play sound
        GameObject audio = GameObject.FindGameObjectWithTag("audio");
        audio.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.uhoh);

        // break object/remove object
        gameObject.SetActive(false);
    }
}
