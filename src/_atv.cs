/*
 * Runs a rideable quad bike. Mounting hides the walking player and shows the rider object chosen
 * by the current character, then hands the camera, audio listener, controls and physics to the
 * quad; TurnOff undoes each of those steps. While the quad is ridden, each frame updates speed,
 * the camera's reverse offset, dust and headlamp, times out the post-crash window, and raycasts
 * downward to time airborne spells, so a landing after more than a second counts as a crash.
 * Collisions are handled by tag: the player can mount, sheep cost all lives, and other hard hits
 * cost one or all lives depending on the helmet. Awake stores the instance in the static Instance.
 */
using UnityEngine;

public class _atv : MonoBehaviour {
	public static _atv Instance;

	[Header ("Effects")]
	public GameObject AvailableEffect;
	public GameObject Headlamp;
	public ParticleSystem[] DustEffect;

	[Header ("Other")]
	public GameObject[] riderPrefabs;
	/// <summary>
	/// When true, CanGetOn requires the inventory's current item to be the helmet, and a hard
	/// collision costs one life instead of all lives.
	/// </summary>
	public bool mustHaveHelmet;

	public GameObject mainPlayer;
	public GameObject rider;
	public GameObject mainCamera;
	public GameObject[] quadWheels;

	public float speed;
	public float maxSpeed;
	/// <summary>
	/// Gates all per-frame riding logic in Update and stops TurnOn from running twice.
	/// </summary>
	public bool RiderIsOnQuad = false;

	private bool isInAir;
	/// <summary>
	/// When true, Update skips the landing check and OnCollisionEnter skips the hard-hit penalty;
	/// sheep hits still count.
	/// </summary>
	public bool ignore;

	private float collisionEffectTimer;
	/// <summary>
	/// Seconds after a hard hit before TurnOffCollisionEffect runs; Start sets it to 3.
	/// </summary>
	private float maxCollisionEffectTime;
	/// <summary>
	/// Also blocks a second hard-hit penalty until the window ends.
	/// </summary>
	private bool inCollisionEffect;

	public bool hasHelmetOn;

	public Collider rollCheck;

	/// <summary>
	/// TurnOn clears this; while it is set, hard collisions bring no penalty.
	/// </summary>
	public bool rolled = false;

	private float timeInAir;

	public MeshCollider quadMeshCollider;

	private void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		rollCheck.enabled = true;

		mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");

		maxSpeed = 3.0f;
		isInAir = false;
		ignore = false;

		collisionEffectTimer = 0;
		maxCollisionEffectTime = 3;
		inCollisionEffect = false;
	}

	private void Update(){

		// The mount prompt shows only with nobody riding, a live player that reports CanGetOnQuad,
		// and that player's helmet on.
		AvailableEffect.SetActive (!RiderIsOnQuad && _level.player != null && _level.player.CanGetOnQuad && _level.player.GetComponent<_playerAccessories> ().helmetIsOn);

		// Dust emits only while ridden and moving faster than 1 unit per second.
		foreach (ParticleSystem particle in DustEffect)
			particle.enableEmission = speed > 1.0f && RiderIsOnQuad;

		Headlamp.SetActive (RiderIsOnQuad);

		if (RiderIsOnQuad) {
			// Velocity in the quad's own axes; a negative z means it is rolling backward, for
			// example z = -2 gives reversalTween 0.5, while any forward motion gives 0.
			Vector3 localVel = transform.InverseTransformDirection (GetComponent<Rigidbody>().velocity);
			if(localVel.z >= 0)
				_cameraMovement.Instance.reversalTween = 0;
			else
				_cameraMovement.Instance.reversalTween = -(localVel.z / 4);

			// Speed is refreshed only while ridden, so after a dismount HitPothole and
			// OnCollisionEnter see the last value from the ride.
			speed = GetComponent<Rigidbody>().velocity.magnitude;

			if (inCollisionEffect) {
				collisionEffectTimer += Time.deltaTime;
				// Once 3 seconds have built up after a hard hit, rotation constraints are released
				// and the timer restarts from zero.
				if (collisionEffectTimer >= maxCollisionEffectTime) {
					TurnOffCollisionEffect ();
					inCollisionEffect = false;

					collisionEffectTimer = 0;
				} 
			}

			if (!ignore) {
				// transform.up has unit length, so the ray starts one unit above the pivot along
				// the quad's up axis, runs 2 units downward, and ends one unit below the pivot.
				Vector3 ray = gameObject.transform.up * -1;
				Vector3 bottomOfObject = transform.position - ray;
				float rayLength = (ray * 2).magnitude;
				bool hasHit = Physics.Raycast (bottomOfObject, ray, rayLength);

				// Any frame with no ground under the quad marks it airborne and adds that frame's
				// time.
				if (!hasHit) {
					isInAir = true;
					timeInAir += Time.deltaTime;
				} else if (hasHit && isInAir) {
					// Only a landing after more than one second in the air is a crash, which costs
					// all lives and ragdolls the rider; shorter hops only reset the air timer.
					if (timeInAir > 1) {
						GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
						_hud _HUD = gameLogic.GetComponent<_hud> ();
						_HUD.LostAllLives ();

						// Removes the rider from the quad
						rider.GetComponent<_quadBoy> ().StartRagdoll ();

						_hazardMessageSystem _HazardMessageSystem = gameLogic.GetComponent<_hazardMessageSystem> ();
						_HazardMessageSystem.DisplayHazardMessage (_hazardMessageSystem.hazardMessageType.quadCrash);
					}

					isInAir = false;
					timeInAir = 0;
				}
			}
		}
	}

	/// <summary>
	/// Lets other objects, such as the bull, throw the rider off.
	/// </summary>
	public void RagdollRider(){
		rider.GetComponent<_quadBoy> ().StartRagdoll ();
	}

	/// <summary>
	/// True when no helmet is needed; otherwise the inventory's current item must be the helmet.
	/// </summary>
	private bool CanGetOn(){
		return !mustHaveHelmet || (mustHaveHelmet && _inventory.Instance.currentItem == _game.ItemType.Helmet);
	}

	private void OnCollisionEnter(Collision collision) {
		// Mounting happens on physical contact, and only when the player allows it and the helmet
		// rule passes.
		if (collision.collider.CompareTag ("mainPlayer")) {
			// Turning the quad on
			if (collision.collider.GetComponent<_player> ().CanGetOnQuad && CanGetOn()) {
				TurnOn ();
			}
		} else if (collision.collider.CompareTag ("sheep")) {
			collision.collider.GetComponent<Animator>().SetTrigger("Die");

			GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");

			_hazardMessageSystem _HazardMessageSystem = gameLogic.GetComponent<_hazardMessageSystem> ();
			_HazardMessageSystem.DisplayHazardMessage (_hazardMessageSystem.hazardMessageType.injuredSheep);

			_hud _HUD = gameLogic.GetComponent<_hud> ();
			_HUD.LostAllLives ();
			_game _Game = gameLogic.GetComponent<_game> ();

			_Game.sheepToReset = collision.collider;
		} else if(!ignore) {
			// Terrain, bridge and cow contacts have no effect; any other object counts only above
			// speed 6, outside the crash window, and when not rolled.
			if (collision.collider.CompareTag ("terrain") || collision.collider.CompareTag ("bridge") || collision.collider.CompareTag ("cow")) {
			} else if (speed > 6.0f && !inCollisionEffect && !rolled) {
				

				// Play audio
				GameObject audio = GameObject.FindGameObjectWithTag ("audio");
				_soundfx soundFX = audio.GetComponent<_soundfx> ();
				soundFX.PlaySoundEffect (_soundfx.soundFXType.quadCollision);

				// Starts the timed window that Update closes with TurnOffCollisionEffect.
				CollisionEffect (collision);

				// Show message if you hit a raised terrain
				GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
				_hud _HUD = gameLogic.GetComponent<_hud> ();
				_hazardMessageSystem _HazardMessageSystem = gameLogic.GetComponent<_hazardMessageSystem> ();


				// With a helmet worn, or on a quad that requires one, the hit costs one life;
				// otherwise it costs all lives.
				if (hasHelmetOn || mustHaveHelmet) {
					_HazardMessageSystem.DisplayHazardMessage (_hazardMessageSystem.hazardMessageType.quadCollision);
					_HUD.LostALife ();
				} else {
					_HazardMessageSystem.DisplayHazardMessage (_hazardMessageSystem.hazardMessageType.quadNoHelmet);
					_HUD.LostAllLives ();
				}
			}
		}
	}

	void OnTriggerEnter(Collider _other){
		// Every trigger the quad enters is passed to _game.IsDrowned with the quad's position.
		_game.Instance.IsDrowned (transform.position, _other);
	}

	public void Dismount(){
		if (RiderIsOnQuad)
			TurnOff ();
	}

	/// <summary>
	/// TurnOff does not check RiderIsOnQuad itself, so a direct call such as the one in _bull.Reset
	/// repeats the whole hand-back; Dismount adds that check.
	/// </summary>
	public void TurnOff(){		
		
		GetComponent<_vehicleSounds> ().PlayVehicleSound (_vehicleSounds.vehicleSFXType.none);

        RiderIsOnQuad = false;
		if (rider != null) {
            rider.GetComponent<_playerAccessories>().EnableHelmet(false);
            rider.gameObject.SetActive (false);
		}

		mainPlayer.SetActive (true);

		// The player is placed 3 units along world z from the quad, not along the quad's own
		// forward axis.
		mainPlayer.transform.position = transform.position + new Vector3 (0, 0, 3.0f);
		mainPlayer.transform.rotation = transform.rotation;

		GameObject sharedPlayer = GameObject.FindGameObjectWithTag ("sharedPlayer");
		sharedPlayer.GetComponent<_playerMovement> ().Reset ();
		sharedPlayer.GetComponent<_playerMovement> ().playerIsActive = true;

		_ragdoll ragdoll = mainPlayer.GetComponent<_ragdoll> ();
		// Runs the player's _ragdoll Awake again directly after the player is reactivated.
		ragdoll.Awake ();

		_cameraMovement cameraMovement = mainCamera.GetComponent<_cameraMovement> ();
		cameraMovement.SetPlayerAsTarget ();
	
		GetComponent<_vehicleMovement> ().disabled = true;
		GetComponent<_vehicleMovement> ().isOn = false;

		// Setting the dual player controls
		GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
		_menuSystem menuSystem = gameLogic.GetComponent<_menuSystem> ();
		menuSystem.SetWalkingControls();

		Rigidbody rb = GetComponent<Rigidbody> ();
		// Kinematic, so physics no longer moves the parked quad; TurnOn sets it back to dynamic.
		rb.isKinematic = true;
		
		// Only one AudioListener is enabled at a time, so listening moves back from the quad to
		// the main camera; TurnOn does the reverse.
		GetComponent<AudioListener> ().enabled = false;

		GameObject main = GameObject.FindGameObjectWithTag ("MainCamera");
		main.GetComponent<AudioListener> ().enabled = true;
	}

	public void TurnOn(){
		if (!RiderIsOnQuad) {		
			
			GetComponent<AudioListener> ().enabled = true;

			GameObject main = GameObject.FindGameObjectWithTag ("MainCamera");
			main.GetComponent<AudioListener> ().enabled = false;

			GetComponent<_vehicleSounds> ().PlayVehicleSound (_vehicleSounds.vehicleSFXType.idling);

            GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
			// currentCharacter indexes riderPrefabs directly, so it must be within that array's
			// length.
			int _currentCharacter = gameLogic.GetComponent<_game>().currentCharacter;
			
			gameLogic.GetComponent<_game> ().PlayerGotOnQuad ();
			
			// The array entry is activated and parented to the quad, not instantiated, so the same
			// rider object returns on each mount.
			rider = riderPrefabs[_currentCharacter];
			rider.SetActive(true);
		
			rider.transform.SetParent (gameObject.transform);
			rider.GetComponent<_quadBoy> ().QuadReset ();
            // The rider's helmet copies the walking player's helmet state at the moment of
            // mounting.
            rider.GetComponent<_playerAccessories>().EnableHelmet(mainPlayer.GetComponent<_playerAccessories>().helmetIsOn);
			
			// A new ride starts with rolled and the air timer cleared.
			rolled = false;

			timeInAir = 0;

			RiderIsOnQuad = true;

			mainPlayer.SetActive (false);

			// Set the shared player controller to be inactive while on quad
			GameObject sharedPlayer = GameObject.FindGameObjectWithTag ("sharedPlayer");
			sharedPlayer.GetComponent<_playerMovement> ().playerIsActive = false;

			_cameraMovement cameraMovement = mainCamera.GetComponent<_cameraMovement> ();
			cameraMovement.SetATVAsTarget ();

			GetComponent<_vehicleMovement> ().disabled = false;
			GetComponent<_vehicleMovement> ().isOn = true;
			GetComponent<_vehicleMovement> ().SetAllToFalse ();

			gameLogic.GetComponent<_menuSystem> ().SetQuadControls ();

			Rigidbody rb = GetComponent<Rigidbody> ();
			rb.isKinematic = false;

			// Turns on the checkpoints
			_checkpoint checkpoint = _checkpoint.Current;
			// On the first mount, a checkpoint that needs the vehicle and is still inactive is
			// marked as met and activated.
			if (checkpoint != null && !checkpoint.gameObject.activeSelf && checkpoint.VehicleRequired) { // If this checkpoint is not activated and the quad is not operational
				checkpoint.requirementsMet = true;
				checkpoint.Activate ();
			}

			// If this level is handling the checkpoints then it needs to be handling the reset of the checkpoints
			if (_level.Current.IsFreeRoamingLevel && _level.Current.currentCheckpoint < _level.Current.Checkpoints.Length) {
				_checkpoint.Current.gameObject.SetActive (false);
				_level.Current.SetupNextCheckpoint ();
			}
        }
    }

	/// <summary>
	/// Jolts the quad toward the wheel nearest the pothole. Below speed 1 there is no push, below 2
	/// the push is 1000, and above that 500000. The push goes along forward, reversed for wheels 0
	/// and 1, and each wheel tilts pitch and roll by 25 degrees with its own signs; for example, at
	/// speed 1.5 near wheel 1 the quad is pushed backward with 1000 and gets pitch +25 and roll
	/// -25.
	/// </summary>
	public void HitPothole(Vector3 _potholePos){
        int _closestWheelIndex = GetClosestWheel(_potholePos);

		float _force = 100000 * 5;

		if (speed < 1)
			_force = 0;
		else if (speed < 2)
			_force = 1000;

		Vector3 newForce = transform.forward * _force;

		// Holds Euler angles, not a position.
		Vector3 forwardPos = transform.rotation.eulerAngles;

		float factor = 25;
		if (_closestWheelIndex == 0) {
			forwardPos.x += factor;
			forwardPos.z += factor;

			newForce *= -1;
		} else if (_closestWheelIndex == 1) {
			forwardPos.x += factor;
			forwardPos.z -= factor;

			newForce *= -1;
		} else if (_closestWheelIndex == 2) {
			forwardPos.x -= factor;
			forwardPos.z += factor;
		} else {
			forwardPos.x -= factor;
			forwardPos.z -= factor;
		}

		Rigidbody rb = gameObject.GetComponent<Rigidbody>();
		Quaternion adjustPos = Quaternion.Euler (forwardPos);

		// Rotation is set directly, outside the physics step.
		transform.rotation = adjustPos;

		rb.AddForce(newForce);

		// Play the stunned particle on the quad
		GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
		_particleEffects particleEffects = gameLogic.GetComponent<_particleEffects> ();
		particleEffects.PlayParticleEffect (_particleEffects.particleType.stunned, transform.position, transform.rotation);

		// Display message about hitting pothole
		_hazardMessageSystem hazardMessageSystem = gameLogic.GetComponent <_hazardMessageSystem>();
		hazardMessageSystem.DisplayHazardMessage (_hazardMessageSystem.hazardMessageType.potholeHit);
	}

	public void CollisionEffect (Collision _other) {

		inCollisionEffect = true;

		// Getting contact point
		ContactPoint contact = _other.contacts[0];
		Vector3 contactPos = contact.point;

		// Play the stunned particle on the quad
		GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
		_particleEffects particleEffects = gameLogic.GetComponent<_particleEffects> ();
		particleEffects.PlayParticleEffect (_particleEffects.particleType.stunned, transform.position, transform.rotation);

		// Play collision effect since its possible you did not take a hit (misjudged hit)
		particleEffects.PlayParticleEffect (_particleEffects.particleType.quadImpact, contactPos, transform.rotation);
	}

	public void HitByDebrisEffect() {

		// Play the stunned particle on the quad
		GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
		_particleEffects particleEffects = gameLogic.GetComponent<_particleEffects> ();
		particleEffects.PlayParticleEffect (_particleEffects.particleType.stunned, transform.position, transform.rotation);
	}

	/// <summary>
	/// Finds the object tagged rider by search, not through the rider field, and zeroes its local
	/// rotation; clearing every constraint also undoes DisableMovement's freezes.
	/// </summary>
	public void TurnOffCollisionEffect () {

		// Unshake user input
		GameObject rider = GameObject.FindGameObjectWithTag ("rider");
		rider.transform.localEulerAngles = new Vector3 (0, 0, 0);

		// Enable rotation again
		Rigidbody rb = gameObject.GetComponent<Rigidbody>();
		rb.constraints = RigidbodyConstraints.None;
	}

	/// <summary>
	/// A cow kick always costs exactly one life, whatever the helmet state.
	/// </summary>
	public void CowKick (Vector3 _cowPos) {
		GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
		_hud _HUD = gameLogic.GetComponent<_hud> ();
		_HUD.LostALife ();
		_hazardMessageSystem _HazardMessageSystem = gameLogic.GetComponent<_hazardMessageSystem> ();
		_HazardMessageSystem.DisplayHazardMessage (_hazardMessageSystem.hazardMessageType.cowKickQuad);
	}

	/// <summary>
	/// Assumes quadWheels holds at least four wheels; the strict less-than sends ties to the lower
	/// index, so distances 3, 2, 2, 5 give index 1.
	/// </summary>
	int GetClosestWheel(Vector3 _hazardPos){
		float[] wheel = new float[4];
		int index = 0;

		for (int i = 0; i < 4; i++) {
			wheel [i] = Vector3.Distance (quadWheels [i].transform.position, _hazardPos);

			if (wheel [i] < wheel [index]) {
				index = i;
			}
		}
		
		return index;
	}
	
	public void DisableMovement(){
		Rigidbody rb = gameObject.GetComponent<Rigidbody>();
		// Freezes both position and rotation until TurnOffCollisionEffect clears the constraints.
		rb.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
	}

	public void DisableUserInput(){
		CarControl carControl = gameObject.GetComponent<CarControl> ();
		carControl.readUserInput = false;
	}

	public void EnableUserInput(){
		CarControl carControl = gameObject.GetComponent<CarControl> ();
		carControl.readUserInput = true;
	}
}
