/*
 * Drives a cow hazard that sleeps or idles until one of its zones is entered. Initialise restores
 * the start pose, physics and animator state. SafeZoneCollision wakes the cow and sets it walking,
 * marks the hazard fixed and removes the outline. DangerZoneCollision plays a fast attack, and
 * KickEvent applies the kick to the quad's rider or to the player. EndOfKick and a 3.1 second
 * cooldown in Update decide when the cow can attack again.
 */
using UnityEngine;

public class _cow : _hazard
{
	public GameObject target;

	/// <summary>
	/// True once the cow has started walking. While it is set, no further safe-zone start, attack
	/// or kick happens.
	/// </summary>
	[System.NonSerialized] public bool isPathfinding;

	private Vector3 startPos;
	private Vector3 startRot;

	public Vector3 cowshedStartPos;
    public bool fromPaddock;

    public Material cowMat;
    public Material cowOutlinedMat;
    public Renderer cowRenderer;

	public GameObject Calf;

	/// <summary>
	/// Set when an attack starts. Update clears it after cooldownMaxTime so attacks cannot follow
	/// back to back.
	/// </summary>
	private bool effectCooldown;
	private float cooldownMaxTime;
	private float cooldownTimer;

    /// <summary>
    /// Blocks a second attack until EndOfKick clears it, and stops a safe-zone walk from starting
    /// in the middle of an attack.
    /// </summary>
    private bool collidedWithDangerZone;

    private _aiCowMoving aiCowMoving;
    private UnityEngine.AI.NavMeshAgent navMeshAgent;
    private _cowAnimation cowAnimation;

    public _cow ()
	{
	}

	void Awake ()
	{
        // Captured once so that each Initialise can put the cow back where the scene placed it.
        startPos = transform.localPosition;
        startRot = transform.eulerAngles;
		
        isPathfinding = false;

        aiCowMoving = GetComponent<_aiCowMoving>();
        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        cowAnimation = GetComponent<_cowAnimation>();
	}

	public override void Initialise() {
		if (Calf) {
			Calf.gameObject.SetActive(false);
		}

        if (aiCowMoving)
        {
            aiCowMoving.Reset();
        }

        collidedWithDangerZone = false;

		// Freezing position and rotation stops physics from shifting the cow while it is being
		// reset.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;

		transform.localPosition = startPos;
		transform.eulerAngles = startRot;
        
        if (navMeshAgent)
        {
            
            // Warp moves the agent to the teleported transform without pathing. It runs before the
            // path is cleared so the agent does not walk back to where it was.
            navMeshAgent.Warp(transform.position);
            aiCowMoving.Initialise();
            navMeshAgent.ResetPath();
        }
        
		isPathfinding = false;

		effectCooldown = false;
		cooldownTimer = 0.0f;
		cooldownMaxTime = 3.1f;

		// A sleeping cow stays not awoken, so _cowAnimation fires no random idles, and it is
		// snapped straight into the lie pose.
		cowAnimation.awoken = cowAnimation.isSleeping? false:true;
		if (cowAnimation.isSleeping)
		{
			cowAnimation.cowAnimator.CrossFade("lie", 0f);
			GetComponent<Animator>().SetTrigger("Lie");
        } else
            GetComponent<Animator>().SetTrigger("Reset");
    }


	public void Update() {

		//if effect triggered, start effect cooldown timer
		if (effectCooldown) {
			// Example: after an attack at time 0, the flag clears on the first frame after 3.1
			// seconds.
			cooldownTimer += Time.deltaTime;
			//if cooldown has finished, false bool
			if (cooldownTimer > cooldownMaxTime) {
				effectCooldown = false;
				cooldownTimer = 0.0f;
            }
		}
	}

	//additional trigger enter stuff to pass on to the ai cow moving script
	public override void OwnTriggerEnter(Collider other) {
			//pass on to ai cow moving
            if (aiCowMoving)
            {
                aiCowMoving.OnTriggerEnter(other);
            }
	}

	public void SafeZoneCollision() {

		if (Calf) {
			Calf.gameObject.SetActive(true);
		}
		
		// Clears a Reset trigger still pending from Initialise so it cannot override the animation
		// set here.
		GetComponent<Animator> ().ResetTrigger ("Reset");



		// Only the first safe-zone entry counts, and none while an attack is under way.
		if (!isPathfinding  && !collidedWithDangerZone)
        {
			GetComponent<Animator>().speed = 1f;
            // A cow without the moving script cannot walk, so it is only woken into an idle pose.
            if (aiCowMoving)
            {
                cowAnimation.PlayWalk();
            } else
            {
                GetComponent<Animator>().ResetTrigger("Lie");
				cowAnimation.cowAnimator.CrossFade("idle_01", 0f);
			}

            cowAnimation.awoken = true;
			GetComponent<Animator> ().SetBool ("ReachedCheckpoint", false);
            isPathfinding = true;
            
            // stop warning
            GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
            gameLogic.GetComponent<_game>().HazardFixed(this);
            // Drops the outline set by SetGlowMaterial.
            cowRenderer.material = cowMat;
            
            // proper starting sound effect;
            GameObject audioObject = GameObject.FindGameObjectWithTag("audio");
            audioObject.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.checkpoint);

            if (aiCowMoving)
            {
                aiCowMoving.Initialise();
            }
        }
	}

	public void DangerZoneCollision() {

		GetComponent<Animator> ().ResetTrigger ("Reset");

		//if not pathfinding then cow is either sleeping or waking, go into attack
		if (!isPathfinding && !collidedWithDangerZone && !effectCooldown) {
            collidedWithDangerZone = true;
			// The attack plays at five times normal speed; KickEvent sets the speed back to 1.
			GetComponent<Animator> ().speed = 5f;
            GetComponent<_cowAnimation>().PlayAttack();

			effectCooldown = true;
		}

	}

	//applies kicking to player or quad
	private void KickEvent() {
		// A cow that has started walking no longer kicks, even if an attack was already playing.
		if (!isPathfinding) {
			//find quad
			GameObject quad = GameObject.FindGameObjectWithTag ("quad");

			//check if rider is on quad, call cow kick on it if so
			_atv quadScript = quad.GetComponent<_atv> ();
			// A rider on the quad takes the kick through the quad; otherwise the player on foot is
			// kicked.
			if (quadScript.RiderIsOnQuad) {
				
				quadScript.CowKick(transform.position);

			} else {
				//find main player
				GameObject player = GameObject.FindGameObjectWithTag ("mainPlayer");

				//call cow kick on player
				_player playerScript = player.GetComponent<_player> ();
				playerScript.KickedByCow (gameObject.transform);
            }

            GetComponent<Animator>().speed = 1f;
            

        }
    }


	private void EndOfKick() {
        // Re-arms the danger zone. A new attack still also waits for the cooldown to end.
        collidedWithDangerZone = false;
    }

	public void ReachedFinalCheckpoint() {

        if (aiCowMoving)
        {
			// Disabling the mover and clearing the path leaves the cow standing where it reached.
			aiCowMoving.enabled = false;
		}

        if (navMeshAgent)
        {
            navMeshAgent.ResetPath();
        }

		// Clears the pending Walk trigger so it cannot fire after Reset.
		GetComponent<Animator> ().ResetTrigger("Walk");
		GetComponent<Animator> ().SetTrigger("Reset");

	}

    public void SetGlowMaterial()
    {
        cowRenderer.material = cowOutlinedMat;
    }

    public void SetRegularMaterial()
    {
        // Allows the call when no renderer has been assigned.
        if (!cowRenderer)
        {
            return;
        }
        cowRenderer.material = cowMat;
    }

    /// <summary>
    /// Starts the walk regardless of zone state; _feedOutHay calls it for each listed cow.
    /// </summary>
    public void StartPathfinding()
    {
        GetComponent<Animator>().speed = 1f;
        cowAnimation.PlayWalk();
        GetComponent<Animator>().SetBool("ReachedCheckpoint", false);
        isPathfinding = true;

        if (aiCowMoving)
        {
            aiCowMoving.Initialise();
        }
	}

}
