using UnityEngine;
using System;
using UnityEngine.AI;

public class _level : MonoBehaviour {

	public bool IsFinalLevel;						//The last level to complete before completing the demo
	public bool IsFreeRoamingLevel = false;             //No hazards for the player to find or fix
	public bool IsHoseLevel = false;                    //Bool to turn the cowpat colliders off
	public bool IsGlovesLevel = false;                  //Bool to turn the gloves off for the test
	public bool IsBullLevel = false;                    //Bool for the beginning of the level

	[Header ("Player Position Settings")]
	public Vector3 PlayerPosition;              //Starting player position and rotation
	public float PlayerRotation;

	[Header ("Quad Bike Settings")]
	public bool UseQuadBike;                           //Whether the level needs a quad bike

	public bool StartsOnQuadBike;					   //Player starts the level already on the quad bike
	public bool ChemicalsRequired;          //Bool for the chemicals (so the player doesn't have helmet on)
	public bool HayTooHeavyForQuad;         //Getting on the quad with this load loses all lives

	public bool HelmetRequired = true;		//Can turn helmet off if not required so it can still be picked up
	public Vector3 QuadBikePosition;           //Position and rotation of the bike
	public float QuadBikeRotation;

	[Header ("Tractor Settings")]
	public bool ResetTractorPosition;                  //Whether the tractor needs to be reset after the level

	public Vector3 OverrideTractorPosition = Vector3.zero;
	public float OverrideTractorRotation = -1f;

	[Header ("Gate Settings")]
	public GateData[] Gates;

	[Header ("Checkpoint Settings")]
	public CheckpointData[] Checkpoints;					//Array of all the checkpoints in the level
	[HideInInspector]
	public int currentCheckpoint = 0;									//Current checkpoint
	bool _saveCheckpointHit = false;				//Whether or not the save checkpoint has been hit this playthrough

	bool[] saveGateStates;
	float[] saveGateAngles;
	int[] saveCheckpointHazards;
	bool[] saveCowsNotHit;

	[Header ("Save Checkpoint Settings")]
	public bool UseSaveCheckpoint = false;				//Whether the level uses a save checkpoint at all
	public int RestartCheckpointID;			//The ID of the checkpoint after the save checkpoint
	public bool RestartOnQuad;				//Whether the player restarts on the quad after the save checkpoint

	public Vector3 QuadRestartPosition;					//Quad restart position and rotation
	public float QuadRestartRotation;

	[Header ("Additional Objects")]
	public AdditionalData[] Additional;			//Additional objects that don't fit in hazards or checkpoints

	[Header ("Spawned Objects")]
	public SpawnerData[] SpawnedObjects;		//Objects that need to be spawned in

	[Header ("Objects for future level")]
	public GameObject[] EnableOnFutureLevels;		//Stuff to enable on future levels
	public GameObject[] DisableOnFutureLevels;		//Stuff to disable on future levels

	[Header ("Other Settings")]
	[TextArea]
	public string LevelBeginMessage = null;			//Begin Message for this level
	[TextArea]
	public string DefaultObjective = null;			//Default objective for this level

	public GameObject[] hazards;					//Array of all the hazards in the level
	public GameObject[] disableOnStart;				//Objects to disable on level start
	public GameObject[] enableForThisLevelOnly;      //Objects to enable this level only
	public GameObject[] fedOutHay;                     //Array to disable hay after feeding cows at an animal area
	public GameObject[] lostSheep;					//Array of all the hidden sheep in the level
	[HideInInspector]
	public int numLostSheep;							//Number of lost sheep
	static _player _player;

	[ContextMenu ("Sanity Check")]
	public void SanityCheck()
	{
		foreach (_level lvl in FindObjectsOfType<_level>())
		{
			bool needsHazards = false;

			foreach (CheckpointData checkP in lvl.Checkpoints)
			{
				if (checkP.Checkpoint.numHazardsToFix > 0)
				{
					needsHazards = true;
					break;
				}
			}

			if (!needsHazards)
				continue;

			_hazard [] foundHazards = lvl.GetComponentsInChildren<_hazard>(true);

			foreach (_hazard hazard in foundHazards)
			{
				if (hazard.GetComponent<_cowpat>() != null)
					continue;
				if (hazard.GetComponent<_electricFence>() != null)
					continue;

				if (Array.IndexOf(lvl.hazards, hazard.gameObject) == -1)
				{
					Debug.LogError ("Hazard isn't assigned", hazard.gameObject);
				}
			}
		}
	}

	//Gets the level number using it's index in the GameObject array in _game.cs
	int levelNum
	{
		get
		{
			return Array.IndexOf (_game.Instance.levels, this);
		}
	}

	public bool saveCheckpointHit
	{
		get
		{
			return _saveCheckpointHit;
		}
		set
		{
			if (value)
			{
				saveGateAngles = new float[Gates.Length];
				saveGateStates = new bool[Gates.Length];

				for (int i = 0; i < Gates.Length; ++i)
				{
					saveGateStates[i] = Gates[i].Gate.isOpen;
					saveGateAngles[i] = Gates[i].Gate.transform.eulerAngles.y;
				}

				saveCheckpointHazards = new int[Checkpoints.Length];

				for (int i = 0; i < Checkpoints.Length; ++i)
				{
					saveCheckpointHazards[i] = Checkpoints[i].Checkpoint.totalNumHazardsToFix;
				}

				saveCowsNotHit = new bool[hazards.Length];

				for (int i = 0; i < hazards.Length; ++i)
				{
					_cow cow = hazards[i].GetComponent<_cow> ();

					if (cow == null)
						continue;

					saveCowsNotHit[i] = !cow.isPathfinding;
				}
			}

			_saveCheckpointHit = value;

		}
	}

	public static _player player
	{
		get
		{
			if (_player == null)
			{
				_player = GameObject.FindGameObjectWithTag ("mainPlayer").GetComponent<_player>();
			}
			return _player;
		}
		set
		{
			_player = value;
		}
	}

	//Applies the future-level objects of every level before this one in the levels array
	public void Initialise () {		//Set up level stuff

		int thisLevelNum = Array.IndexOf (_game.Instance.levels, this);

		for (int i = 0; i < thisLevelNum; ++i)
		{
			_level futureLevel = _game.Instance.levels[i];

			foreach (GameObject go in futureLevel.EnableOnFutureLevels)
				go.SetActive(true);
			
			foreach (GameObject go in futureLevel.DisableOnFutureLevels)
				go.SetActive(false);
		}		

		saveCheckpointHit = false;

		//Levels are being changed in sequence so are in same index order
		GameObject audio = GameObject.FindGameObjectWithTag("audio");
		audio.GetComponent<_musicFX>().PlayLevelSong (levelNum);

		numLostSheep = lostSheep.Length;
		foreach (GameObject go in lostSheep) {
			go.SetActive (true);
		}

		if (!string.IsNullOrEmpty(DefaultObjective))
		{
			GameObject gameLogic;
			gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
			gameLogic.GetComponent<_hazardMessageSystem>().DisplayHelpMessage(DefaultObjective, _hazardMessageSystem.hintMessageIcon.defaultIcon);
		}

		currentCheckpoint = 0;

		foreach (_gate gate in FindObjectsOfType<_gate>())
		{
			if (gate.defaultOpen)
				gate.InstantlyOpenGate();
			else
				gate.InstantlyCloseGate();
		}

		foreach (GateData data in Gates)
		{
			switch (data.StartAction)
			{
				case GateData.GateActions.Open:
				{
					data.Gate.InstantlyOpenGate();
				} 
				break;

				case GateData.GateActions.Close:
				{
					data.Gate.InstantlyCloseGate();
				} 
				break;
			}

			if (data.Rotation > -1f)
			{
				//Set gate rotation
				Vector3 gateRotation = data.Gate.transform.eulerAngles;
				gateRotation.y = data.Rotation;
				data.Gate.transform.eulerAngles = gateRotation;
			}
		}

		if (IsBullLevel)
		{
			FindObjectOfType<_bull>().Reset();
		}

		//Reset the bike and player stuff
		GameObject quad;
		quad = GameObject.FindGameObjectWithTag("quad");
		quad.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		_atv aTV = quad.GetComponent<_atv> ();

		if (UseQuadBike)
		{
			aTV.TurnOff();
			aTV.mustHaveHelmet = HelmetRequired;

			if (!HelmetRequired)
				aTV.hasHelmetOn = false;

			quad.transform.position = QuadBikePosition;	//Set quad position
			quad.transform.localEulerAngles = new Vector3(0f, QuadBikeRotation, 0f);
		}

		player.CanGetOnQuad = true;
		player.transform.position = PlayerPosition;	//Set player position
		player.transform.localEulerAngles = new Vector3(0f, PlayerRotation, 0f);
		player.GetComponent<Animator>().SetBool("isWalking", false);
		player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
		player.GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, 0f);
		player.Unragdoll ();

		player.GetComponent<_playerAccessories> ().EnableHelmet (StartsOnQuadBike);

		if (ResetTractorPosition)
		{
			ResetTractor ();
		}

		if (OverrideTractorPosition != Vector3.zero)
		{
			GameObject tractor;
			tractor = GameObject.FindGameObjectWithTag ("tractor");
		
			tractor.transform.position = OverrideTractorPosition;
			tractor.transform.localEulerAngles = new Vector3(0f, OverrideTractorRotation, 0f);
		}

		if (StartsOnQuadBike)
		{
			aTV.TurnOff();
			aTV.TurnOn();

			aTV.hasHelmetOn = true;
			aTV.mustHaveHelmet = false;
			aTV.GetComponent<_vehicleMovement> ().disabled = true;
		}

		if (ChemicalsRequired)
		{
			player.CanGetOnQuad = false;
			player.GetComponent<_playerAccessories> ().EnableHelmet (false);

		}

		GameObject sharedPlayer;
		sharedPlayer = GameObject.FindGameObjectWithTag("sharedPlayer");
		sharedPlayer.GetComponent<_playerMovement>().DisableInput(true);

		if(IsHoseLevel)
		{
			TurnCowpatsCollidable(false);
		}
		if (IsGlovesLevel)
		{
			player.GetComponent<_playerAccessories> ().EnableGloves (false);
		}
		
		foreach (SpawnerData spawnData in SpawnedObjects)
		{
			DestroyImmediate (spawnData.SpawnedObject);
			spawnData.SpawnedObject = Instantiate (spawnData.Prefab, spawnData.Position, Quaternion.Euler (0f, spawnData.Rotation, 0f));
		}

		foreach (GameObject obj in enableForThisLevelOnly)
		{
			obj.SetActive(true);
		}

		RestoreLevelObjects();

		foreach (GameObject go in hazards) {		//Set all cow materials to the outlined glow
			if (go.CompareTag("cow"))
				go.GetComponent<_cow>().SetGlowMaterial();
		}

		foreach (CheckpointData data in Checkpoints) {		//Checkpoint initialisation
			data.Checkpoint.levelID = levelNum;
			if (data.ActivateOnStartup) {
				data.Checkpoint.requirementsMet = true;
				data.Checkpoint.Activate ();
			}
		}

		foreach (AdditionalData data in Additional) {		//Additional checkpoint type objects need activating
			data.GameObject.SetActive(true);
			_nestCheckpoint nestScript = data.GameObject.GetComponent<_nestCheckpoint>();
			if (nestScript)
				nestScript.Initialise();
			if (data.OnStart == AdditionalData.EnableActions.Enable)
				data.GameObject.SetActive(true);

            if (data.OnStart == AdditionalData.EnableActions.Disable)
                data.GameObject.SetActive(false);
        }

		foreach (GameObject go in disableOnStart)
		{
			go.SetActive (false);
		}

		ExtraInitialise ();
	}

	public virtual void LateInitialise ()
	{
		GameObject sharedPlayer = GameObject.FindGameObjectWithTag ("sharedPlayer");
		sharedPlayer.GetComponent<_playerMovement> ().DisableInput (false);
	}

	public virtual void ExtraInitialise()
	{

	}

	// This function is only for when the player hits the point of no return
	public virtual bool RestartFromCheckpoint ()
	{
        if (!UseSaveCheckpoint) return false;
        if (!saveCheckpointHit) return false;
		
		_checkpoint RestartCheckpoint = Checkpoints[RestartCheckpointID].Checkpoint;

		if (RestartOnQuad)
		{
			player.GetComponent<_playerAccessories>().EnableHelmet (true);

			GameObject quad;
			quad = GameObject.FindGameObjectWithTag("quad");
			_atv aTV = quad.GetComponent<_atv> ();
			aTV.TurnOff();
			aTV.TurnOn();
			aTV.GetComponent<_vehicleMovement>().disabled = true;

			if (QuadRestartPosition == Vector3.zero)
			{
				quad.transform.position = RestartCheckpoint.transform.position;
				quad.transform.localEulerAngles = new Vector3(0f, RestartCheckpoint.transform.localEulerAngles.y, 0f);
			}
			else
			{
				quad.transform.position = QuadRestartPosition;
				quad.transform.localEulerAngles = new Vector3(0f, QuadRestartRotation, 0f);
			}
		}

		for (int i = 0; i < Checkpoints.Length; ++i)
		{
			Checkpoints[i].Checkpoint.Deactivate();
			Checkpoints[i].Checkpoint.requirementsMet = false;
		}

		RestartCheckpoint.requirementsMet = true;
		RestartCheckpoint.Activate ();

		currentCheckpoint = RestartCheckpointID;

		GameObject gameLogic;
		gameLogic = GameObject.FindGameObjectWithTag ("gameLogic");

		gameLogic.GetComponent<_hazardMessageSystem> ().LevelComplete ();
		gameLogic.GetComponent<_points> ().LevelRestarted ();

		for (int i = 0; i < Gates.Length; ++i)
		{
			if (saveGateStates[i])
				Gates[i].Gate.InstantlyOpenGate ();
			else
				Gates[i].Gate.InstantlyCloseGate ();

			Gates[i].Gate.transform.eulerAngles = new Vector3 (0f, saveGateAngles[i], 0f);
		}

		for (int i = 0; i < Checkpoints.Length; ++i)
		{
			Checkpoints[i].Checkpoint.totalNumHazardsToFix = saveCheckpointHazards[i];
		}

		for (int i = 0; i < hazards.Length; ++i)
		{
			_cow cow = hazards[i].GetComponent<_cow> ();

			if (cow == null)
				continue;

			if (saveCowsNotHit[i] && cow.isPathfinding)
			{
				cow.Initialise ();
				cow.SetGlowMaterial ();
			}
		}

		return true;
	}

	public void Deactivate () {		//Deactivate this level (useful for callbacks in editor so does stuff that should be called after level is complete)

		TurnOffExtras();

		foreach (GameObject go in lostSheep) {
			go.SetActive (false);
		}

		player.GetComponent<_playerAccessories> ().EnableGloves (false);
		player.GetComponent<_playerAccessories> ().EnableHelmet (false);

		foreach (GateData data in Gates)
		{
			switch (data.EndAction)
			{
				case GateData.GateActions.Open:
				{
					data.Gate.InstantlyOpenGate();
				} 
				break;

				case GateData.GateActions.Close:
				{
					data.Gate.InstantlyCloseGate();
				} 
				break;
			}
		}
		
		foreach (GameObject go in hazards) {
			if (go == null)
			{
				Debug.LogWarning ("MISSING HAZARD ON LEVEL " + levelNum);
				continue;
			}
			if (go.CompareTag("cow"))
				go.GetComponent<_cow>().SetRegularMaterial();
		}
		
		GameObject quad;
		quad = GameObject.FindGameObjectWithTag("quad");
		quad.GetComponent<_atv>().TurnOff();

		if (ResetTractorPosition)
		{
			ResetTractor ();
		}

		foreach (AdditionalData data in Additional)			//Additional objects need deactivating
		{
			if (data.OnEnd == AdditionalData.EnableActions.Enable)
				data.GameObject.SetActive(true);

            if (data.OnEnd == AdditionalData.EnableActions.Disable)
                data.GameObject.SetActive(false);
        }

		foreach (SpawnerData spawnData in SpawnedObjects)
		{
			DestroyImmediate (spawnData.SpawnedObject);
		}

		foreach (GameObject obj in enableForThisLevelOnly)
		{
			if (obj == null)
			{
				Debug.LogWarning ("MISSING ENABLE FOR THIS LEVEL ONLY ON LEVEL " + levelNum);
				continue;
			}
			obj.SetActive(false);
		}

		foreach (GameObject obj in fedOutHay)
		{
			obj.SetActive(false);
		}

		foreach (GameObject obj in enableForThisLevelOnly)
		{
			if (obj == null)
			{
				Debug.LogWarning ("MISSING ENABLE FOR THIS LEVEL ONLY ON LEVEL " + levelNum);
				continue;
			}
			obj.SetActive(false);
		}

		AdditionalDeactivate();
	}

	public void TurnOffExtras () {	//Turn not needed objects off
		
		foreach (GameObject go in hazards) {
			if (go == null)
			{
				Debug.LogWarning ("MISSING HAZARD ON LEVEL " + levelNum);
				continue;
			}
			go.SetActive(false);
		}

		foreach (CheckpointData data in Checkpoints) {
			if (data == null || data.Checkpoint == null)
			{
				Debug.LogWarning ("MISSING CHECKPOINT ON LEVEL " + levelNum);
				continue;
			}
			data.Checkpoint.Deactivate();
		}

		foreach (AdditionalData data in Additional) {
			data.GameObject.SetActive(false);
		}

	}

	public void ResetTractor () {	//Reset tractor and camera values
		GameObject tractor;
		tractor = GameObject.FindGameObjectWithTag("tractor");
		_tractor tractorScript;
		tractorScript = tractor.GetComponent<_tractor>();
		tractorScript.TurnOff();
		tractor.transform.position = new Vector3(65f, 5.74f, 25f);
		tractor.transform.localEulerAngles = new Vector3(0f, 270f, 0f);

		GameObject mainCamera;
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		_cameraMovement cameraScript;
		cameraScript = mainCamera.GetComponent<_cameraMovement>();
		cameraScript.SetPlayerAsTarget();
	}

	public virtual void AdditionalDeactivate (){
		//To be overridden case by case
	}

	public virtual void ChangeGates (){
		//To be overridden case by case
	}
	public virtual void SetGatesToStart (){
		//To be overridden case by case
	}

	public void LostSheepFound () {
		numLostSheep--;
		if (numLostSheep <= 0) { //All sheep found (Checkpoint dependent levels will have a further checkpoint waiting)
			if (Checkpoints.Length == 0) { //Check if Level has checkpoints
				GameObject gameLogic;
				gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
				_game Game;
				Game = gameLogic.GetComponent<_game>();
				gameLogic.GetComponent<_menuSystem>().LevelCompleteScreenEntered();
				Game.LevelComplete();
				gameLogic.GetComponent<_hud>().ResetLives();
			}
			else
			{
				SetupNextCheckpoint();
			}
		}
		else {
			string hintMessageFinal = string.Empty;
			switch(numLostSheep) {
				case 12:
				hintMessageFinal = "twelve";
				break;
				case 11:
				hintMessageFinal = "eleven";
				break;
				case 10:
				hintMessageFinal = "ten";
				break;
				case 9:
				hintMessageFinal = "nine";
				break;
				case 8:
				hintMessageFinal = "eight";
				break;
				case 7:
				hintMessageFinal = "seven";
				break;
				case 6:
				hintMessageFinal = "six";
				break;
				case 5:
				hintMessageFinal = "five";
				break;
				case 4:
				hintMessageFinal = "four";
				break;
				case 3:
				hintMessageFinal = "three";
				break;
				case 2:
				hintMessageFinal = "two";
				break;
				case 1:
				hintMessageFinal = "one";
				break;
			}
			hintMessageFinal = "Sheep found! Find " + hintMessageFinal + " more sheep.";
			if (hintMessageFinal != string.Empty) {
				GameObject gameLogic;
				gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
				gameLogic.GetComponent<_hazardMessageSystem>().DisplayHelpMessage(hintMessageFinal, _hazardMessageSystem.hintMessageIcon.defaultIcon);
			}
		}
	}

	public bool CheckpointHit (_checkpoint _checkpoint, bool awardPoints = true) {	//Checkpoint hit function
		bool result = false;
		if (currentCheckpoint < Checkpoints.Length)	{	//If haven't finished level... (check is done in setupNextCheckpoint to display hint)
			ParticleSystem checkpointParticle = null;

			if (currentCheckpoint < Checkpoints.Length - 1)
			{
				if (awardPoints)
				{
					_game.Instance.GetComponent<_points>().AddPoints(_checkpoint.transform.position);

					if (_checkpoint.GetType().ToString() == "_checkpoint" || _checkpoint.GetType().ToString() == "_inventoryCheckpoint" || _checkpoint.GetType().ToString() == "_checkpointSave")
					{
						if (_checkpoint.GetComponent<_item>() == null)
						{
							checkpointParticle = _game.Instance.fxCheckpointParticleSystem;
						}
					}
				}
			}
			else
			{
                if (_hud.Instance.currentLife == 3)
                {
                    checkpointParticle = _game.Instance.fxCheckpointPerfect;
                }
                else
                {
                    checkpointParticle = _game.Instance.fxCheckpointComplete;
                }
				
				foreach (SpawnerData spawnData in SpawnedObjects)
				{
					if (spawnData.SpawnedObject != null)
					{
						foreach (NavMeshAgent nav in spawnData.SpawnedObject.GetComponentsInChildren<NavMeshAgent>())
						{
							nav.Stop ();
						}
					}
				}
			}

			if (checkpointParticle != null)
			{
				checkpointParticle.transform.parent.gameObject.SetActive (true);
				checkpointParticle.transform.parent.position = _checkpoint.transform.position;
				checkpointParticle.Stop();
				checkpointParticle.Play();

				StartCoroutine(_game.hideAfterSeconds(1f, checkpointParticle.transform.parent.gameObject));
			}

			if (_checkpoint.requirementsMet) {	//Requirements for this checkpoint are met
				
				if (_checkpoint.isItem)
				{
					_item itemComponent = _checkpoint.GetComponent<_item>();
					itemComponent.CollidedWith(_checkpoint.gameObject);
				}
				else
				{
					_checkpoint.Deactivate(); //Get rid of checkpoint (don't want to hit it again)
				}

				result = true;
				SetupNextCheckpoint();	//Move on to next checkpoint
			}
		}
		return result;
	}

	public void SetupNextCheckpoint () {	//Set up next checkpoint
		currentCheckpoint++;

		if (currentCheckpoint < Checkpoints.Length) {	//Check that level hasn't finished
			_checkpoint _checkpoint = Checkpoints[currentCheckpoint].Checkpoint;

			if (_checkpoint.hintMessage.Length > 0) {	//Display hint message if appropriate
				if (!_checkpoint.displayAfterAvailable || _checkpoint.numHazardsToFix == 0) {
					GameObject gameLogic;
					gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
					_hazardMessageSystem hazardMessageSystemScript;
					hazardMessageSystemScript = gameLogic.GetComponent<_hazardMessageSystem>();
					hazardMessageSystemScript.DisplayHelpMessage(_checkpoint.hintMessage, _checkpoint.icon);
				}
			}
			
			if (_checkpoint.VehicleRequired) {	//If player needs on vehicle to complete level, requirement of vehicle will be met instantly. Appropriate stuff is shown if player jumps off and required again.
				_checkpoint.requirementsMet = true;
				if (_atv.Instance.RiderIsOnQuad) {
					_checkpoint.Activate();
				}
				foreach (GameObject obj in _checkpoint.AdditionalCheckpoints)
				{
					obj.SetActive(true);
				}
			} else if (_checkpoint.numHazardsToFix == 0) {	//If no hazards; requirements met.
				_checkpoint.requirementsMet = true;
				_checkpoint.Activate();
			} else {	//Otherwise allow player to fix items on checkpoint
				_item itemComponent = Checkpoints[currentCheckpoint].Checkpoint.GetComponent<_item>();

				if (itemComponent != null)
				{
					itemComponent.canPickUp = true;
				}
			}

		} else {	//Level is finished.
			_game.Instance.GetComponent<_menuSystem>().LevelCompleteScreenEntered();
			_game.Instance.LevelComplete();
			_game.Instance.GetComponent<_hud>().ResetLives();
		}
	}

	public void HazardFixed (_hazard hazard) {	//If hazard has been fixed.
		_game.Instance.GetComponent<_points>().AddPoints(hazard.transform.position);    //Do points first so no points for level complete and points after are shown on level select screen

		_checkpoint _checkpoint = Checkpoints[currentCheckpoint].Checkpoint;
		_checkpoint.HazardFixed();
	}

    public void RestoreLevelObjects()
    {
        GameObject gameLogic;
        gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
        _inventory inventoryScript;
        inventoryScript = gameLogic.GetComponent<_inventory>();
        inventoryScript.currentItem = _game.ItemType.None;			//Removes any items from player
        inventoryScript.numItem = 0;

        foreach (GameObject go in hazards)
        {		//Sets all hazards and checkpoints to active
            go.SetActive(true);
			go.GetComponent<_hazard> ().Initialise ();
        }

        foreach (CheckpointData data in Checkpoints)
        {
            _checkpoint checkpoint = data.Checkpoint;
            _hoseTest hoseScript = checkpoint.GetComponent<_hoseTest>();
            if (hoseScript)
                hoseScript.OwningLevel = this;
            checkpoint.Deactivate();
            checkpoint.requirementsMet = false;
        }

        if (Checkpoints.Length > 0)
        {
            _checkpoint checkpoint = Checkpoints[0].Checkpoint;

            if (checkpoint.hintMessage.Length > 0)
            {
                _hazardMessageSystem hazardMessageSystemScript;
                hazardMessageSystemScript = gameLogic.GetComponent<_hazardMessageSystem>();
                hazardMessageSystemScript.DisplayHelpMessage(checkpoint.hintMessage, checkpoint.icon);
            }
        }
    }

	public virtual void PlayerGotOnQuad ()
	{
		if (HayTooHeavyForQuad)
		{
			GameObject gameLogic;
			gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
			gameLogic.GetComponent<_hazardMessageSystem>().DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.heavyLoad);
			gameLogic.GetComponent<_hud>().LostAllLives();
			_checkpoint.Current.AdditionalCheckpoints[_checkpoint.Current.AdditionalCheckpoints.Length - 1].gameObject.SetActive (false);
		}
		else
		{
			foreach (AdditionalData data in Additional)
			{
				_additionalCheckpoint additionalCheckpoint = data.GameObject.GetComponent<_additionalCheckpoint>();
				if (additionalCheckpoint != null)
				{
					additionalCheckpoint.playerGotOnQuad ();
				}
			}
		}
	}

	public void TurnCowpatsCollidable(bool _collidable)
	{
		foreach (GameObject go in hazards)
		{
			if (go.CompareTag("cowpat"))
			{
				go.GetComponent<Collider>().isTrigger = !_collidable;
				go.GetComponent<_cowpat>().hasCollided = false;
			}
		}
	}

	public void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawCube (PlayerPosition + Vector3.up, new Vector3 (1f, 2f, 1f));

		if (UseQuadBike)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawCube(QuadBikePosition + new Vector3(0f, 0.5f, 0f), new Vector3(2f, 1f, 2f));
		}

		if (OverrideTractorPosition != Vector3.zero) {
			Gizmos.color = Color.green;
			Gizmos.DrawCube(OverrideTractorPosition + new Vector3(0f, 0.5f, 0f), new Vector3(2f, 1f, 2f));
		}

		if (UseSaveCheckpoint && RestartOnQuad)
		{
			Gizmos.color = new Color (1f, 0f, 0f, 0.5f);
			Gizmos.DrawCube(QuadRestartPosition + new Vector3(0f, 0.5f, 0f), new Vector3(2f, 1f, 2f));
		}
	}

	public static _level Current
	{
		get
		{
			return _game.Instance.levels[_game.Instance.currentLevel];
		}
	}
}

[System.Serializable]
public class GateData
{
	public _gate Gate;
	public GateActions StartAction;
	public GateActions EndAction;
    public float Rotation = -1f;

	public enum GateActions
	{
		NA,
		Open,
		Close
	}
}
