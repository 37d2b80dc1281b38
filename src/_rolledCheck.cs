/*
 * A trigger on the quad that treats touching terrain or a bridge as a rollover. The rider is
 * thrown into a ragdoll, all lives are lost, the quad is marked rolled with movement disabled and
 * inputs cleared, and a rollover message is shown.
 */
using UnityEngine;

public class _rolledCheck : MonoBehaviour
{
    public GameObject quad;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("terrain") || other.CompareTag("bridge"))
        {
             GameObject riderLink = GameObject.FindGameObjectWithTag("rider");
             riderLink.GetComponent<_quadBoy>().StartRagdoll();

             GameObject gameLink = GameObject.FindGameObjectWithTag("gameLogic");
            _hud hud = gameLink.GetComponent<_hud>();
            hud.LostAllLives();

            quad.GetComponent<_atv>().rolled = true;
            quad.GetComponent<_vehicleMovement>().disabled = true;
            quad.GetComponent<_vehicleMovement>().SetAllToFalse();

            _hazardMessageSystem messenger = gameLink.GetComponent<_hazardMessageSystem>();
            messenger.DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.quadRolled);
        }
    }
}
