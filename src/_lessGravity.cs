/*
 * While the mainPlayer-tagged collider stays in contact, its gravity multiplier is reapplied at
 * the minimum each physics step; on separation it is set to the maximum.
 */
using UnityEngine;

public class _lessGravity : MonoBehaviour {
	void OnCollisionStay (Collision _collision) {
		if (_collision.collider.CompareTag("mainPlayer"))
		{
			_playerMovement playerMovementScript = _collision.collider.GetComponent<_playerMovement>();
			playerMovementScript.gravityMultiplier = playerMovementScript.minGravityMultiplier;
		}
	}

	void OnCollisionExit (Collision _collision) {
		if (_collision.collider.CompareTag("mainPlayer"))
		{
			_playerMovement playerMovementScript = _collision.collider.GetComponent<_playerMovement>();
			// This is the maximum, not whatever value the multiplier held before contact.
			playerMovementScript.gravityMultiplier = playerMovementScript.maxGravityMultiplier;
		}
	}
}
