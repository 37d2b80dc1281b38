/*
 * Trips the player who walks into the hose trigger: it shows the hose message, knocks the player
 * into ragdoll along their facing and costs one life.
 */
using UnityEngine;

public class _hoseTrip : MonoBehaviour
{
    public float forceMultiplier;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("mainPlayer"))
        {
            GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
            if (!gameLogic.GetComponent<_hazardMessageSystem>().DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.hoseTrip))
            {
                // forward is unit length, so forceMultiplier alone sets the push; a value of 5
                // gives a push of length 5.
                Vector3 direction = other.transform.forward.normalized * this.forceMultiplier;
                other.GetComponent<_player>().Ragdoll(direction);
                _hud hudScript = gameLogic.GetComponent<_hud>();
                hudScript.LostALife();
            }
        }
    }
}
