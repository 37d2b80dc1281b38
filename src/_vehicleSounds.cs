/*
 * PlayVehicleSound plays the source whose index equals the enum value, leaving it running if it is
 * already playing, and stops every other non-null source. For example, idling (1) plays
 * vehicleSounds[1] and stops vehicleSounds[0].
 */
using UnityEngine;

public class _vehicleSounds : MonoBehaviour
{
    public enum vehicleSFXType{
        none=0,
        idling=1
    }

    public AudioSource[] vehicleSounds;

    public void PlayVehicleSound(vehicleSFXType _toPlay)
    {
        for (int i = 0; i < vehicleSounds.Length; i++)
        {
            if (vehicleSounds[i] == null)
                continue;
            if (i == (int)_toPlay)
            {
                if (!vehicleSounds[i].isPlaying)
                    vehicleSounds[i].Play();
            }
            else
                vehicleSounds[i].Stop();
        }
    }
}
