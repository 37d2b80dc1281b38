/*
 * Switches control between the walking player and the tractor. TurnOn hides the player object
 * passed to Initialise and shows the rider for the current character. It also points the camera,
 * audio listener and on-screen controls at the tractor and frees its Rigidbody. TurnOff undoes
 * each of these and puts the player back beside the tractor. Initialise must run before either
 * call, since both use the stored player. The movement component's isOn flag makes a repeated
 * TurnOn or TurnOff return early, and TurnOff clears both check flags on every call.
 */
using UnityEngine;

/// <summary>
/// The tractor. Entered at its checkpoint (TurnOn), it swaps the walking player for a rider like the quad
/// does. mustCheck levels want the player to check behind it and for nests before driving off.
/// </summary>
public class _tractor : MonoBehaviour {
	public GameObject[] riderPrefabs;
	public GameObject rider;

	public bool mustCheck;
	/// <summary>
	/// Set by OnTriggerEnter and cleared again by TurnOff, so the check behind has to be done anew
	/// before each drive.
	/// </summary>
	public bool playerCheckedBack;
	public bool playerCheckedForNests;

	/// <summary>
	/// Stays null until Initialise runs, and both TurnOn and TurnOff rely on it.
	/// </summary>
	GameObject player;

	public void Initialise(GameObject _player){
		player = _player;
	}

	// The walking player entering the trigger behind the tractor has checked behind it.
	void OnTriggerEnter(Collider _other){
		if (_other.CompareTag ("mainPlayer"))
			playerCheckedBack = true;
	}

	public void TurnOn(){
		_vehicleMovement movement = GetComponent<_vehicleMovement> ();
		// While the tractor is already driving, a second TurnOn does nothing.
		if (movement.isOn)
			return;

		// Only one listener is enabled at a time: the tractor's takes over from the camera's here,
		// and TurnOff swaps them back.
		GetComponent<AudioListener> ().enabled = true;
		GameObject main = GameObject.FindGameObjectWithTag ("MainCamera");
		main.GetComponent<AudioListener> ().enabled = false;

		GetComponent<_vehicleSounds> ().PlayVehicleSound (_vehicleSounds.vehicleSFXType.idling);

		GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
		// currentCharacter is used directly as an index, so it must be below riderPrefabs' length;
		// character 1, for example, picks riderPrefabs[1].
		rider = riderPrefabs[gameLogic.GetComponent<_game> ().currentCharacter];
		rider.SetActive (true);
		rider.transform.SetParent (gameObject.transform);
		rider.GetComponent<_quadBoy> ().TractorReset ();

		player.SetActive (false);

		GameObject sharedPlayer = GameObject.FindGameObjectWithTag ("sharedPlayer");
		sharedPlayer.GetComponent<_playerMovement> ().playerIsActive = false;

		main.GetComponent<_cameraMovement> ().SetTractorAsTarget ();

		// Zeroes the velocity and drops all constraints, so the tractor starts from rest and is
		// free to move and turn.
		Freeze (false);
		movement.disabled = false;
		movement.isOn = true;
		// Clears any key flags left over from an earlier drive.
		movement.SetAllToFalse ();

		gameLogic.GetComponent<_menuSystem> ().SetTractorControls ();

		// Left until last: _vehicleMovement leaves the velocity untouched while the body is
		// kinematic, so the keys only move the tractor from here on.
		GetComponent<Rigidbody> ().isKinematic = false;
	}

	public void TurnOff(){
		// These are cleared before the isOn guard, so they reset even when the tractor wasn't
		// running.
		playerCheckedBack = false;
		playerCheckedForNests = false;

		_vehicleMovement movement = GetComponent<_vehicleMovement> ();
		// Disabling the movement and making the body kinematic also come before the guard, so
		// TurnOff parks a tractor that was never turned on.
		movement.disabled = true;
		GetComponent<Rigidbody> ().isKinematic = true;
		if (!movement.isOn)
			return;
		movement.isOn = false;

		GetComponent<_vehicleSounds> ().PlayVehicleSound (_vehicleSounds.vehicleSFXType.none);
		if (rider != null)
			rider.SetActive (false);

		player.SetActive (true);
		// The player reappears 3 units along the tractor's right side and faces the same way; a
		// tractor at the origin facing +Z puts the player at (3, 0, 0).
		player.transform.position = transform.position + transform.right * 3.0f;
		player.transform.rotation = transform.rotation;

		GameObject sharedPlayer = GameObject.FindGameObjectWithTag ("sharedPlayer");
		sharedPlayer.GetComponent<_playerMovement> ().Reset ();
		sharedPlayer.GetComponent<_playerMovement> ().playerIsActive = true;

		GameObject main = GameObject.FindGameObjectWithTag ("MainCamera");
		main.GetComponent<_cameraMovement> ().SetPlayerAsTarget ();

		GameObject gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");
		gameLogic.GetComponent<_menuSystem> ().SetWalkingControls ();

		GetComponent<AudioListener> ().enabled = false;
		main.GetComponent<AudioListener> ().enabled = true;
	}

	// Stops the tractor where it stands, or lets it go again.
	public void Freeze(bool _freeze){
		Rigidbody rb = GetComponent<Rigidbody> ();
		// Velocity is zeroed both when freezing and when releasing. Freezing locks every position
		// and rotation axis, so physics can't move the tractor.
		rb.velocity = Vector3.zero;
		rb.constraints = _freeze ? RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation : RigidbodyConstraints.None;
	}
}
