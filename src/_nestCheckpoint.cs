/*
 * One-shot nest checkpoint: Initialise shows it tinted green, and the first player contact plays a
 * sound, sets the tractor's playerCheckedForNests flag, shows the help message, awards points at
 * its position and hides it again.
 */
using UnityEngine;


public class _nestCheckpoint : MonoBehaviour
{
    public string message;
    public _hazardMessageSystem.hintMessageIcon icon;

    public void Initialise()
    {
        gameObject.SetActive(true);
        // Reading .material gives this renderer its own material instance, so only this checkpoint
        // turns green.
        gameObject.GetComponent<Renderer>().material.color = Color.green;
    }

    public void Deinitialise()
    {
        gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider _other)
    {
        if (_other.CompareTag("mainPlayer"))
        {
            GameObject audio = GameObject.FindGameObjectWithTag("audio");
            _soundfx SoundFXScript = audio.GetComponent<_soundfx>();

            // Play the checkpoint sound
            SoundFXScript.PlaySoundEffect(_soundfx.soundFXType.checkpoint);

            GameObject tractor = GameObject.FindGameObjectWithTag("tractor");
            _tractor tractorScript = tractor.GetComponent<_tractor>();
            tractorScript.playerCheckedForNests = true;
  
            // Display the message
            _game.Instance.GetComponent<_hazardMessageSystem>().DisplayHelpMessage(message, icon);
            _game.Instance.GetComponent<_hazardMessageSystem>().dontAppearOnBottomOfScreen = true;
           
            _game.Instance.GetComponent<_points>().AddPoints(transform.position);

            // Deactivating stops further triggers until Initialise runs again.
            Deinitialise();
        }
    }
}
