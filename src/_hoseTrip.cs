using UnityEngine;

public class _hoseTrip : MonoBehaviour
{
    public float forceMultiplier;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("mainPlayer"))
        {
            GameObject gameObject = GameObject.FindGameObjectWithTag("gameLogic");
            bool flag = gameObject.GetComponent<_hazardMessageSystem>().DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.hoseTrip);
            if (!flag)
            {
                Vector3 direction = other.transform.forward.normalized * this.forceMultiplier;
                other.GetComponent<_player>().Ragdoll(direction);
                _hud component = gameObject.GetComponent<_hud>();
                component.LostALife();
            }
        }
    }
}
