/*
 * Runs a bull that charges the player or the quad entering its boundary, chasing with a
 * NavMeshAgent and taking all lives when it reaches the target. Triggered starts the attack and a
 * 4-second cooldown, Update re-aims each frame while triggered and checks for arrival, and
 * Untriggered drops the bull back to walking speed. On arrival a walking player is ragdolled with
 * a small push; otherwise the quad takes a much larger force and its rider is ragdolled. Reset
 * returns the bull to its start and turns the quad off.
 */
using UnityEngine;

public class _bull : MonoBehaviour {

	public Transform target;

	private UnityEngine.AI.NavMeshAgent agent;

	private bool isPathfinding;
	private float cooldownTimer;
	private float maxCooldown;
	private bool coolingDown;
	private bool triggered;

	private bool needsResetting;
	private bool returning;

	private Animator bullAnimator;

	private Vector3 startPos;
	private Vector3 startRot;
	private bool started = false;

	// Use this for initialization
	void Start () {

		// Reset calls Start, and this guard keeps those calls from capturing a new start position.
		if (started) {
			return;
		}

		started = true;

		bullAnimator = GetComponent<Animator> ();

		triggered = false;
		agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();

		isPathfinding = false;
		cooldownTimer = 0;
		maxCooldown = 4; // 4 are for the length of the animation so they can synch
		coolingDown = false;

		bullAnimator.SetTrigger ("Reset");

		startPos = transform.position;
	}
		
	// Update is called once per frame
	void Update ()
	{		
		if (isPathfinding) {
			if (!agent.pathPending) {
				if (agent.remainingDistance <= agent.stoppingDistance) {
					// Arrival means no path is pending, the bull is within stopping distance, and
					// it has either no path or no speed.
					if (!agent.hasPath || agent.velocity.sqrMagnitude == 0f) {

						GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
						_hud _HUD = gameLogic.GetComponent<_hud> ();
						_HUD.LostAllLives ();

						_hazardMessageSystem _HazardMessageSystem = gameLogic.GetComponent<_hazardMessageSystem> ();
						_HazardMessageSystem.DisplayHazardMessage (_hazardMessageSystem.hazardMessageType.bull);

						GameObject player = GameObject.FindGameObjectWithTag ("mainPlayer");

						Vector3 force = transform.forward;

						// Forward gets a fixed upward part before normalising; forward (0,0,1)
						// becomes about (0, 0.71, 0.71), then scaled by 1000.
						force.y = 1.0f;
						force = Vector3.Normalize (force);
						if (player != null) {							
							force *= 1000;
							player.GetComponent<_player> ().Ragdoll (force);
						} else {
							force *= 1000000; // Stronger force for rider with the quad
							GameObject quad = GameObject.FindGameObjectWithTag ("quad");
							quad.GetComponent<_atv> ().GetComponent<Rigidbody> ().AddForce (force);
							quad.GetComponent<_atv> ().RagdollRider ();

							// Turning off quad engine sound
							quad.GetComponent<_vehicleSounds>().PlayVehicleSound(_vehicleSounds.vehicleSFXType.none);
						}

						// Cleared so one charge can cost lives only once.
						isPathfinding = false;
					}
				}
			}
		}

		if (coolingDown) {
			cooldownTimer += Time.deltaTime;
			// The agent comes back on only after the 4-second cooldown ends.
			if (cooldownTimer >= maxCooldown) {
				cooldownTimer = 0;
				coolingDown = false;

				agent.enabled = true;
			}
		}

		if (triggered) {
			// The destination is refreshed every frame, so the bull follows a moving target and
			// the marker effect stays on it.
			agent.SetDestination (target.position);

			GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
			_particleEffects particleEffects = gameLogic.GetComponent<_particleEffects> ();
			particleEffects.PositionParticleEffect (_particleEffects.particleType.targeted, target.position, target.eulerAngles);
		}
	}

	public void Triggered (Collider other) {
		// Entries during the cooldown are ignored.
		if (!coolingDown) {
			if (other.CompareTag ("mainPlayer") || other.CompareTag ("quad")) {

				bullAnimator.ResetTrigger ("Reset");
				bullAnimator.SetTrigger ("Attack");

				gameObject.transform.LookAt (other.transform);

				target = other.transform;

				AttackingQuad ();

				agent.speed = 5;
				agent.SetDestination (target.position);

				isPathfinding = true;
				coolingDown = true;
				triggered = true;
			}
		}
	}

	public void Untriggered () {
		// Dealing with the animation setup
		bullAnimator.SetTrigger ("Reset");
		bullAnimator.ResetTrigger ("Attack");

		// This slows the bull and stops re-aiming, but isPathfinding stays set, so an existing
		// path can still end in a hit.
		agent.speed = 2.5f;

		triggered = false;
	}

	void AttackingQuad(){
		GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
		_particleEffects particleEffects = gameLogic.GetComponent<_particleEffects> ();

		// Play effect on quad
		GameObject quad = GameObject.FindGameObjectWithTag ("quad");

		// The effect is placed on the quad even when the target is the walking player.
		particleEffects.PlayParticleEffect (_particleEffects.particleType.targeted, quad.transform.position, quad.transform.rotation);
	}


	public void Reset () {
		// Restarting the animations and position of the bull

		Start ();
		bullAnimator.SetTrigger ("Reset");
		bullAnimator.ResetTrigger ("Attack");
		agent.ResetPath ();

		target = null;

		triggered = false;
		isPathfinding = false;
		coolingDown = false;
		cooldownTimer = 0;

		transform.position = startPos;
		// Rotation goes back to zero Euler angles, not to the rotation the bull started with.
		transform.eulerAngles = new Vector3 (0, 0, 0);

		GameObject quad = GameObject.FindGameObjectWithTag ("quad");
		// Every reset also runs the quad's full TurnOff.
		quad.GetComponent<_atv> ().TurnOff ();
	}
}
