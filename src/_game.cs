using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/*
    _game class. Main game logic is here. this is the heart and mind of the game. Not your brain thought. its better.
    This class should contain a list of all the levels.
    The main level initialising should be done here, including loading up levels from save games. Or anything else like that.
*/
public class _game : MonoBehaviour {
    #region Constants
    public const string MaxLevelKey = "maxlevel";
    #endregion
    #region Singleton
    static _game _instance;
    public static _game Instance {
        get {
            // Looked up lazily on first use; stays null when no _game is in the scene.
            if (_instance == null)
            {
                _instance = FindObjectOfType<_game>();
            }

            return _instance;
        }
    }
    #endregion
    
    public enum ItemType { None,
        Spade,
        Hammer,
        Helmet,
        Hose,
        Gloves,
        Chemicals
    }

    public int UnlockToThisLevel;       //!< Sets the current level to unlock to in the editor

    #region DrownFamily
    /**
     * Checks to see if the player has gone in to the water
     * @param   _position   Position of the player
     * @param   _other      The object collided with
     * @return  Returns a bool whether or not the player has drowned
     */
    public bool IsDrowned(Vector3 _position, Collider _other)
    {
        // Any collider not tagged "water" returns false before any sound, message or life change
        // happens.
        if (!_other.CompareTag("water"))
            return false;

        GameObject gameAudio = GameObject.FindGameObjectWithTag("audio");
        gameAudio.GetComponent<_soundfx>().PlaySoundEffect(_soundfx.soundFXType.waterSplash);
        GetComponent<_hazardMessageSystem>().DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.waterCrash);
        GetComponent<_hud>().LostAllLives();

        // The parent is moved so the whole splash rig sits where the player went in.
        fxSplashParticleSystem.transform.parent.position = _position;
        // Stopping first restarts the splash from the beginning even if the previous one is still
        // playing.
        fxSplashParticleSystem.Stop();
        fxSplashParticleSystem.Play();

        return true;
    }
    #endregion

    #region Public Vars
    public _level[] levels;                 //!< All the levels
    public int currentLevel;                //!< What the current level the game is on

    public GameObject player;               //!< Refernece to the player class
    public GameObject quad;                 //!< Reference to the quad class (so turning off input can be done easily)
    public GameObject screen;               //!< The splash image that goes up while events are being done
    public GameObject textObject;           //!< The text for the countdown for a certain event
    #endregion

    public GameObject[] characters;         //!< The playable characters
    public int currentCharacter;

    private int totalLevels;                //!< The total number of levels in the array

    public Collider sheepToReset;           //!< Stores a poor left down sheep when you die
    [Header("Particle Systems")]
    public ParticleSystem fxCheckpointParticleSystem;    //!< Particle system for the checkpoint
    public ParticleSystem fxSplashParticleSystem;        //!< Particle system for the water splash
    public ParticleSystem fxCheckpointPerfect;
    public ParticleSystem fxCheckpointComplete;
    // Use this for initialization
    void Awake()
    {
        // Any positive editor value overwrites the saved maximum on every load, even lowering it;
        // zero or below leaves the saved value alone.
        if (UnlockToThisLevel > 0)
        {
            PlayerPrefs.SetInt(MaxLevelKey, UnlockToThisLevel);
        }
    }

    void Start()
    {
        totalLevels = levels.Length;

        GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");   // Used to get the _hazardMessageSystem
        _hazardMessageSystem messages = gameLogic.GetComponent<_hazardMessageSystem>();
        messages.Initialise();

        //Turns off the extra non-checkpoint items in the extras container - I think I do this so that when you restart level from pause menu they come back
        foreach (_level lvl in levels)
        {
            lvl.TurnOffExtras();
        }

        fxCheckpointParticleSystem.transform.parent.gameObject.SetActive(false);    //!< Make sure checkpoint particle system is inactive whenevery new level is loaded
    }

    //!< Should be the one place to call to just restart the level
    public void InitialiseLevels ()
    {
        // Every character is hidden first so only currentCharacter ends up active.
        foreach (GameObject character in characters)
        {
            character.SetActive(false);
        }
        ChangeCharacter();

        // All levels are turned off before the current one starts so only one is ever live.
        foreach(_level lvl in levels)
        {
            lvl.Deactivate();
        }
        levels[currentLevel].Initialise();

        GetComponent<_points>().LevelStarted();
    }

    public void ChangeCharacter()
    {
        characters[currentCharacter].SetActive(true);
        characters[currentCharacter].GetComponent<_player>().Initialise();
    }

    public void SetPlayerForLevels(_player _player)
    {
        _level.player = _player;
    }

    // Update is called once per frame
    void Update()
    {
    }

	//!< Move on to the next stage of the level
	//!< Returns false when the game is restarting at level one
    public bool NextLevel()
    {
        if (sheepToReset != null)
        {
            sheepToReset.GetComponent<Animator>().SetTrigger("Reset");
            sheepToReset = null;
        }

		levels[currentLevel].Deactivate(); //!< Turn off current level
        // Read before currentLevel moves on, so the return value describes the level just left,
        // not the next one.
        bool isFinalLevel = levels[currentLevel].IsFinalLevel;


        currentLevel++;
        if (currentLevel < totalLevels)
        {
            levels[currentLevel].Initialise(); //!< Start the next level

            GetComponent<_points>().LevelStarted();
        }
        else
        {
            // Past the last entry the index wraps to 1, not 0, and nothing is initialised on this
            // path.
            currentLevel = 1; //!< Restart the game at level 1
        }

		return !isFinalLevel;
    }

    //!< Called (from cameraMoves class) when the level has reached its goal
    public void LevelComplete()
    {
        _points points = GetComponent<_points>();

        // Runs before currentPoints is read and reported below.
        points.SetPoints(0);

        SocialHandler.Instance.finishedLevel(currentLevel, points.currentPoints);

		// A missing key counts as 1. The stored value is the level after the one finished:
		// finishing level 3 with 2 stored saves 4; finishing level 1 with 4 stored leaves 4.
		int maxLevelAchieved = PlayerPrefs.GetInt(_game.MaxLevelKey, 1);
		if (currentLevel + 1 > maxLevelAchieved)
		{
			PlayerPrefs.SetInt(_game.MaxLevelKey, currentLevel + 1);
			// Written out at once so the unlock survives the app closing before any later save.
			PlayerPrefs.Save();
		}

        #region Disable input as whole level is over
        GameObject mainPlayer = GameObject.FindGameObjectWithTag("mainPlayer");
        GameObject sharedPlayer = GameObject.FindGameObjectWithTag("sharedPlayer");
        if (mainPlayer != null)
        {
            sharedPlayer.GetComponent<_playerMovement>().DisableInput(true);
        }

        GameObject tractor = GameObject.FindGameObjectWithTag("tractor");
        if (tractor!= null)
        {
            tractor.GetComponent<_vehicleMovement>().disabled = true;
        }

        GameObject quad = GameObject.FindGameObjectWithTag("quad");
        if (quad != null)
        {
            quad.GetComponent<_vehicleMovement>().disabled = true;
            quad.GetComponent<Rigidbody>().isKinematic = true;
        }
        #endregion
    }

    //!<     Called (from _restartLevelUI) when given the go-ahead to restart the level.
    public void ReadyToRestartLevel()
    {
        GetComponent<_menuSystem>().LevelFailEntered();

        GetComponent<_hazardMessageSystem>().ResetHintMessage();
        GetComponent<_hazardMessageSystem>().ClearHazardMessage();
        GetComponent<_hazardMessageSystem>().EnteredScreen();
    }

    //!<     Called when wanting to restart the level from the pause menu.
    //!<     DO NOT CALL THIS FROM ANYWHERE ELSE!
    public void RestartFromPause()
    {
    }
    //!<     Called by player when the player dies
    public void RestartLevelBecauseDied()
    {
        // Cleared here, so the same check inside RestartLevel does nothing on this path.
        if (sheepToReset != null)
        {
            sheepToReset.GetComponent<Animator>().SetTrigger("Reset");
            sheepToReset = null;
        }

        GetComponent<_hud>().ResetLives();

        // Lives are already full again before the level decides; when it can't resume from a
        // checkpoint the whole level restarts instead.
        bool restartFromCheckpoint = levels[currentLevel].RestartFromCheckpoint();
        if(!restartFromCheckpoint)
            RestartLevel();
    }

    //!<     Called only when you want to totally restart the level
    //!<     (usually after the final checkpoint, so before NextLevel has
    //!<     been called)
    public void RestartLevel()
    {
        if (sheepToReset != null)
        {
            sheepToReset.GetComponent<Animator>().SetTrigger("Reset");
            sheepToReset = null;
        }
        GetComponent<_points>().LevelRestarted();
        // Deactivate before Initialise so the level rebuilds from its off state.
        levels[currentLevel].Deactivate();
        levels[currentLevel].Initialise();

        // After Initialise, so the queued hint comes from the rebuilt level's first checkpoint.
        SetFirstCheckpointMessage();

        GameObject gameAudio = GameObject.FindGameObjectWithTag("audio");
        gameAudio.GetComponent<_musicFX>().Restart();
    }

    /*
        _game::hideAfterSeconds

        How to call this: 
        game.hideAfterSeconds(seconds, GameObject that you want to disappear);
        While it would be appreciated, it does not need to be called through any
        intermediaries (like game or _game) as this is in Game's MainController, which is always active.
    */
    public static IEnumerator hideAfterSeconds(float seconds, GameObject gameObject)
    {
        // Must be started with StartCoroutine; if the object running it is destroyed or
        // deactivated before the delay ends, the target is never hidden.
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
    }

    /** Attempts levels array to call the method in case the player hit a checkpoint.
     *  @param  _checkpoint     A ref to the checkpoint hit
     *  @param  awardPoints     Whether or not the player should be awarded points
     *  @return Returns bool told level. 
     */
    public bool CheckpointHit(_checkpoint _checkpoint, bool awardPoints = true)
    {
        bool result = false;

        // Checkpoints belonging to any other level are ignored and report false.
        if (_checkpoint.levelID == currentLevel)
            result = levels[currentLevel].CheckpointHit(_checkpoint, awardPoints);

        return result;
    }

    /** Tells the current level that a hazard has been fixed
     *  @param  hazard  Reference to the hazard
     */
    public void HazardFixed(_hazard hazard)
    {
        levels[currentLevel].HazardFixed(hazard);
    }

    //!< Debug method 
    public void SetBackToStart()
    {
        levels[currentLevel].Deactivate();
        // Same wrap target NextLevel uses after the last level.
        currentLevel = 1;
        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");     //!< Go back to showing the whole map
        mainCamera.GetComponent<_cameraMovement>().SetGameAsTarget();
        characters[currentCharacter].SetActive(false);
    }

    //!< Called after an avatar selection has happenned. (This is called not done from Start because the 
    //!< game starts before the user may have chosen an avatar)
    public void InitialiseCurrentLevel()
    {
        levels[currentLevel].Initialise();
    }

    public void LateInitialiseCurrentLevel()
    {
        levels[currentLevel].LateInitialise();
    }

    /*
        SetFirstCheckpointMessage

        Sometimes the view is too small and the first message doesn't get displayed.
        Only strange but this has fixed it.
    */
    public void SetFirstCheckpointMessage()
    {
        // A level with no checkpoints queues no message.
        if (levels[currentLevel].Checkpoints.Length >= 1)
        {
            string message = levels[currentLevel].Checkpoints[0].Checkpoint.hintMessage;
            _hazardMessageSystem.hintMessageIcon icon = levels[currentLevel].Checkpoints[0].Checkpoint.icon;

            GetComponent<_hazardMessageSystem>().SetQueuedMessage(message, icon);
        }
    }

    /* Called when the quad bike has turned on, following getting the player to move there using waypoints
     * Used to get the tutorial working again
     */
    public void PlayerGotOnQuad()
    {
        levels[currentLevel].PlayerGotOnQuad();
    }
}
