/*
 * Lifts the player onto a step when they walk into it. It also sets the player's gravity
 * multiplier to its minimum while touching the step and to its maximum after leaving.
 */
using UnityEngine;

public class _step : MonoBehaviour
{
	public float maxStepHeight;
  // Use this for initialization
	void Start () {
		maxStepHeight = 0.55f;
	}
	
	void OnCollisionEnter(Collision other){
		if(other.collider.CompareTag("mainPlayer")){
			Vector3 moveTo = other.transform.position;
			// The step's top is taken as its y plus half its collider's world-bounds height.
			// Example: a step at y 0.2 that is 0.4 high has its top at 0.4; a player at y 0 rises
			// 0.4, which is within 0.55, so it is moved up.
			moveTo.y = this.gameObject.transform.position.y + gameObject.GetComponent<Collider>().bounds.size.y/2.0f;
			if((moveTo.y - other.transform.position.y) <= maxStepHeight)
			{
				other.transform.position = moveTo;
			}
		}
	}

	void OnCollisionStay(Collision other){
		_playerMovement pm = other.collider.GetComponent<_playerMovement>();
		if (pm != null)
			pm.gravityMultiplier = pm.minGravityMultiplier;
	}

	void OnCollisionExit(Collision other){
		_playerMovement pm = other.collider.GetComponent<_playerMovement>();
		if (pm != null)
			pm.gravityMultiplier = pm.maxGravityMultiplier;
	}
}
