/*
 * When an object tagged mainPlayer or quad enters this trigger, it calls SafeZoneCollision or
 * DangerZoneCollision on the _cow found on this object or its parents, depending on isSafeZone.
 */
using UnityEngine;

public class _cowZone : MonoBehaviour
{
    public bool isSafeZone;

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("mainPlayer") || other.CompareTag("quad"))
		{
            _cow cowScript = GetComponentInParent<_cow>();
		    if (isSafeZone)
		    {
		        cowScript.SafeZoneCollision();
		    }
		    else
		    {
		        cowScript.DangerZoneCollision();
		    }
		}
	}
}
