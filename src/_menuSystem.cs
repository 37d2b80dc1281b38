/*
 * Drives the game's menu flow as a single screen state machine: each button handler hides one
 * entry of menuObjects, shows another and records the new screen in current. Entries are found by
 * casting a menuScreen value to an index, so menuObjects must list its screens in the enum's
 * order. Screen changes also switch player and vehicle movement, the HUD and the touch overlays
 * through TurnOnHUD and DisableMovement, and send analytics events. Level progress, restarts and
 * resets go to the _game component on the object tagged "gameLogic". Update watches current so
 * that the weather objects are set whenever the start or game complete screen is entered.
 */
using UnityEngine;

public class _menuSystem : MonoBehaviour {
	private static _menuSystem _instance;
	/// <summary>
	/// Looks up the component in the scene on first use and caches it, so later calls skip the
	/// search; it stays null while no such component exists.
	/// </summary>
	public static _menuSystem Instance
	{
		get {
			if( _instance == null ) {
				_instance = FindObjectOfType<_menuSystem>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Activated when the start or game complete screen is entered; WeatherDisable is deactivated
	/// at the same moment.
	/// </summary>
	public GameObject[] WeatherEnable;
	public GameObject[] WeatherDisable;

	public enum menuScreen
	{
		start,
		HUD,
		levelComplete,
		pause,
		forParents,
		credits,
		tractorTouch,
		walkingTouch,
		quadTouch,
		quitConfirm,
		characterSelect,
		levelBegin,
		gameComplete,
		levelFail,
		forParents2,
		rosieIntro,
		levelSelect,
	};

	/// <summary>
	/// Indexed by (int)menuScreen, so it needs at least one entry per enum value in the same order,
	/// seventeen in all, or the casts throw IndexOutOfRangeException.
	/// </summary>
	public GameObject[] menuObjects;
	public  menuScreen current;
	/// <summary>
	/// Screen seen on the previous frame; Update compares it with current to act once per screen
	/// change rather than every frame.
	/// </summary>
	private menuScreen last;

	public bool mobilePlatform;

	/// <summary>
	/// Cached object tagged "gameLogic", set in Start; handlers that run before Start would find it
	/// null.
	/// </summary>
	private GameObject game;

	public bool tractorTouchEnabled;
	public bool walkingTouchEnabled;
	public bool quadTouchEnabled;

	public Material LevelAvailable;
	public Material LevelUnavailable;

	public Sprite[] levelSelectImages;

	// Menu specific stuff
	public _levelSelectButton[] levelSelectButtons;

	bool soundFXPlaying;
	bool musicFXPlaying;

	int currentLevel;
	/// <summary>
	/// Counts attempts at the current level: 1 plus each failure, reset to 1 on completion or quit.
	/// </summary>
	int levelTries;
	/// <summary>
	/// Seconds accumulated in Update; LevelBeginContinue zeroes it, so at completion it spans the
	/// time since that call, whichever screens were shown in between.
	/// </summary>
	float timeToFinishLevel;
	
	// Initialisation
	void Start () {
		timeToFinishLevel = 0;

		GameObject audio = GameObject.FindGameObjectWithTag("audio");
		audio.GetComponent<_musicFX>().PlayLevelSong(1);

		levelTries = 1;
		mobilePlatform = false;
		
		soundFXPlaying = true;
		musicFXPlaying = true;
		
		// Whatever the earlier assignment did, mobilePlatform ends up true here, so the touch
		// overlay branches in the control setters and TurnOnHUD run.
		mobilePlatform = true;
		
		game = GameObject.FindGameObjectWithTag("gameLogic");
		DisableMovement(true);

		// Turn off all objects.
		foreach(GameObject g in menuObjects)
		{
			g.SetActive(false);
		}
		current = menuScreen.start;
		menuObjects[(int)current].SetActive(true);

		// Change message
		game.GetComponent<_hazardMessageSystem>().MainMenuEntered();
		walkingTouchEnabled = true;
		tractorTouchEnabled = false;
		quadTouchEnabled = false;
		AudioListener.pause = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		timeToFinishLevel += Time.deltaTime;

		// Handle turning off and on the rain and colliders if we are at the start or game complete
		if (current != last)
		{
			if (current == menuScreen.start || current == menuScreen.gameComplete)
			{
				foreach (GameObject W in WeatherEnable) {
					W.gameObject.SetActive(true);
				}
				foreach (GameObject W in WeatherDisable) {
					W.gameObject.SetActive(false);
				}
			}
		}
		last = current;
	}

    public void DisableMovement(bool _disable)
    {
        // Each tagged object is optional; a missing one is skipped, so this can run in scenes
        // holding only some of the vehicles.
        GameObject quadObj = GameObject.FindGameObjectWithTag("quad");
        if (quadObj != null)
        {
            quadObj.GetComponent<_vehicleMovement>().disabled = _disable;
        }
        GameObject playerObj = GameObject.FindGameObjectWithTag("sharedPlayer");
        if (playerObj != null)
        {
            playerObj.GetComponent<_playerMovement>().DisableInput(_disable);
        }
        GameObject tractorObj = GameObject.FindGameObjectWithTag("tractor");
        if (tractorObj != null)
        {
            tractorObj.GetComponent<_vehicleMovement>().disabled = _disable;
        }
    }

	// Setting Controls

	public void SetQuadControls()
	{
		// Leaves tractorTouchEnabled unchanged; if both vehicle flags end up true, TurnOnHUD's
		// order makes the tractor overlay win.
		if (mobilePlatform) {
			quadTouchEnabled = true;
			walkingTouchEnabled = false;
			menuObjects[(int)menuScreen.walkingTouch].SetActive(false);
			menuObjects[(int)menuScreen.quadTouch].SetActive(true);
        }
	}
	
	public void SetTractorControls()
	{
		if (mobilePlatform) {
			tractorTouchEnabled = true;
			walkingTouchEnabled = false;
			menuObjects[(int)menuScreen.walkingTouch].SetActive(false);
			menuObjects[(int)menuScreen.tractorTouch].SetActive(true);
        }
	}
	
	public void SetWalkingControls()
	{
		if (mobilePlatform) {
			walkingTouchEnabled = true;
			tractorTouchEnabled = false;
			quadTouchEnabled = false;
			menuObjects[(int)menuScreen.quadTouch].SetActive(false);
			menuObjects[(int)menuScreen.tractorTouch].SetActive(false);
			menuObjects[(int)menuScreen.walkingTouch].SetActive(true);
		}
	}
	
	/// <summary>
	/// Shows or hides the HUD and one touch overlay together and sets movement to match: turning
	/// the HUD on frees movement, turning it off disables it. The overlay is chosen in order
	/// tractor, then quad, then walking.
	/// </summary>
	private void TurnOnHUD(bool _turnOn)
	{
		menuObjects[(int)menuScreen.HUD].SetActive(_turnOn);
		DisableMovement(!_turnOn);
		if (mobilePlatform) {
			if (tractorTouchEnabled) {
				menuObjects[(int)menuScreen.tractorTouch].SetActive(_turnOn);
			} else if (quadTouchEnabled) {
				menuObjects[(int)menuScreen.quadTouch].SetActive(_turnOn);
			} else {
				menuObjects[(int)menuScreen.walkingTouch].SetActive(_turnOn);
			}
		}
	}

	// Button Actions
	
	public void MainMenuPlayClicked()
	{
		menuObjects[(int)menuScreen.start].SetActive(false);
		menuObjects[(int)menuScreen.rosieIntro].SetActive(true);
		current = menuScreen.rosieIntro;
	}

	/// <summary>
	/// The level id goes through the static _game.Instance, while initialisation goes through the
	/// _game on the gameLogic object; LevelBeginEntered then reads currentLevel back from the
	/// latter.
	/// </summary>
	public void LevelChosen(int id)
	{
		_game.Instance.currentLevel = id;
		menuObjects[(int)menuScreen.levelSelect].SetActive(false);
		game.GetComponent<_game>().InitialiseLevels();
		LevelBeginEntered();
	}

	public void RosieIntroPlay()
	{
		menuObjects[(int)menuScreen.rosieIntro].SetActive(false);
		menuObjects[(int)menuScreen.characterSelect].SetActive(true);
		current = menuScreen.characterSelect;
	}
	
	public void CreditsClicked()
	{
		menuObjects[(int)menuScreen.start].SetActive(false);
		menuObjects[(int)menuScreen.credits].SetActive(true);
		current = menuScreen.credits;
		Analytics.gua.sendEventHit("game", "credits clicked");

	}
	
	public void CreditsDoneClicked()
	{
		menuObjects[(int)menuScreen.start].SetActive(true);
		menuObjects[(int)menuScreen.credits].SetActive(false);
		current = menuScreen.start;
	}
	
	public void ParentsClicked()
	{
		// Hides whatever screen is up, so this works from the start or game complete screens
		// alike; the log line is skipped only when coming from game complete.
		menuObjects[(int)current].SetActive(false);
		if (current != menuScreen.gameComplete)
		{
			Debug.Log ("parents screen clicked");
		} 
		TurnOnHUD(false);
		
		menuObjects[(int)menuScreen.forParents].SetActive(true);
		current = menuScreen.forParents;
	}

	public void ParentsNextClicked()
	{
		menuObjects[(int)menuScreen.forParents2].SetActive(true);
		// Hides current rather than a fixed screen, so it expects to be called while forParents is
		// showing.
		menuObjects[(int)current].SetActive(false);
		current = menuScreen.forParents2;
	}

	public void ParentsDoneClicked()
	{
		menuObjects[(int)menuScreen.start].SetActive(true);
		menuObjects[(int)current].SetActive(false);
		current = menuScreen.start;

		GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
		cam.GetComponent<_cameraMovement>().SetGameAsTarget();
	}
	
	public void ParentsWebsiteClicked()
	{
		Application.OpenURL ("http://www.rural-safety.example");
		Analytics.gua.sendEventHit("game", "welvavias website clicked");
	}
	
	public void CharacterOneSelected()
	{
		CharacterSelectPlayClicked(0);
		Analytics.gua.sendEventHit("game", "character 1 selected");
	}
	
	public void CharacterTwoSelected()
	{
		// The analytics label is the index plus one, not the button's name. This button
		// sends index 2 and so reports character 3.
		CharacterSelectPlayClicked(2);
		Analytics.gua.sendEventHit("game", "character 3 selected");
	}
	
	public void CharacterThreeSelected()
	{
		CharacterSelectPlayClicked(1);
		Analytics.gua.sendEventHit("game", "character 2 selected");
	}
	
	public void CharacterFourSelected()
	{
		CharacterSelectPlayClicked(3);
		Analytics.gua.sendEventHit("game", "character 4 selected");
	}
	
	/// <summary>
	/// Shared by the four character buttons; the index goes to _game and the level select buttons
	/// are refreshed after their screen is shown.
	/// </summary>
	public void CharacterSelectPlayClicked(int _iNum)
	{
		_game.Instance.currentCharacter = _iNum;
		menuObjects[(int)menuScreen.characterSelect].SetActive(false);

		// This is where we will show the level select screen
		menuObjects[(int)menuScreen.levelSelect].SetActive(true);
		current = menuScreen.levelSelect;

		foreach (_levelSelectButton B in levelSelectButtons) {
			B.Refresh();
		}
		
	}
	
	// Pause
	
	public void PauseButtonClicked()
	{
		menuObjects[(int)menuScreen.pause].SetActive(true);
		TurnOnHUD(false);
		current = menuScreen.pause;
		game.GetComponent<_hazardMessageSystem>().EnteredScreen();
	}
	
	public void PauseStopMusicClicked()
	{
		// musicFXPlaying starts true, so the first click mutes and the next one unmutes; the flag
		// flips after each call.
		GameObject audio = GameObject.FindGameObjectWithTag("audio");
		if (musicFXPlaying)
			audio.GetComponent<_musicFX>().MuteAll();
		else
			audio.GetComponent<_musicFX>().UnMuteAll();
		
		musicFXPlaying = !musicFXPlaying;
	}
	
	/// <summary>
	/// AudioListener.pause halts all game audio; Start clears it, keeping it in step with
	/// soundFXPlaying being true.
	/// </summary>
	public void PauseStopSoundClicked()
	{
		if (soundFXPlaying)
			AudioListener.pause = true;
		else
			AudioListener.pause = false;
		soundFXPlaying = !soundFXPlaying;
	}
	
	/// <summary>
	/// LevelFailContinue restarts the level and LevelBeginEntered hides the pause screen because it
	/// is current; levelTries is not increased on this path.
	/// </summary>
	public void PauseRestartClicked()
	{
		// the fail screen's continue action deals with the restart
		LevelFailContinue();
	}
	
	public void PauseQuitButtonClicked()
	{
		menuObjects[(int)menuScreen.pause].SetActive(false);
		menuObjects[(int)menuScreen.quitConfirm].SetActive(true);
		current = menuScreen.quitConfirm;
	}
	
	public void PauseButtonContinueClicked()
	{
		menuObjects[(int)menuScreen.pause].SetActive(false);
		TurnOnHUD(true);
		current = menuScreen.HUD;
		game.GetComponent<_hazardMessageSystem>().LeftScreen();
	}

	// quit confirm

	public void QuitConfirmContinueClicked()
	{
		menuObjects[(int)menuScreen.quitConfirm].SetActive(false);
		TurnOnHUD(true);
		current = menuScreen.HUD;
		game.GetComponent<_hazardMessageSystem>().LeftScreen();
	}

	public void QuitConfirmQuitClicked()
	{
		// Resets the game state first, then shows the start screen; levelTries goes back to 1 so
		// the next level's attempt count starts fresh.
		GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
		gameLogic.GetComponent<_game>().SetBackToStart();

		gameLogic.GetComponent<_hazardMessageSystem>().MainMenuEntered();
		TurnOnHUD(false);
		menuObjects[(int)menuScreen.quitConfirm].SetActive(false);
		menuObjects[(int)menuScreen.start].SetActive(true);
		current = menuScreen.start;
		levelTries = 1;
	}
	
	// level complete
	
	public void LevelCompleteScreenEntered()
	{
		menuObjects[(int)current].SetActive(false);
		TurnOnHUD(false);
		menuObjects[(int)menuScreen.levelComplete].SetActive(true);
		game.GetComponent<_hazardMessageSystem>().MainMenuEntered();
		current = menuScreen.levelComplete;
		DisableMovement(true);

		// Lives and points come from components on this same object, while LevelBeginEntered
		// resets lives on the gameLogic object's _hud.
		int lives = this.GetComponent<_hud>().currentLife;
		int points = this.GetComponent<_points>().currentPoints;

		// currentLevel is the value cached by LevelBeginContinue or LevelFailEntered, not read
		// from _game here.
		string level = "Level " + currentLevel.ToString();

		Analytics.gua.sendEventHit(level, "Level completed");
		Analytics.gua.sendEventHit(level, "Player had " + points.ToString() + " points");
		Analytics.gua.sendEventHit(level, "Player had " + lives.ToString() + " lives left");
		// Example: two failures before completing give levelTries 3, reported as "Level took 3
		// attempts"; a time of 83.456 seconds is sent as "83.46".
		Analytics.gua.sendEventHit(level, "Level took " + levelTries.ToString() + " attempts");
		Analytics.gua.sendEventHit(level, "Player took " + timeToFinishLevel.ToString("0.00") + " seconds to finish level");

		levelTries = 1;
	}
	
	public void LevelCompleteContinue()
	{
		menuObjects[(int)menuScreen.levelComplete].SetActive(false);
		// LevelBeginEntered or GameCompleteEntered hides current, which is levelBegin at that
		// point; LevelBeginEntered then shows it again, and GameCompleteEntered leaves it hidden.
		menuObjects[(int)menuScreen.levelBegin].SetActive(true);
		current = menuScreen.levelBegin;
		
		
		GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
		bool hasNextLevel = gameLogic.GetComponent<_game>().NextLevel();
		
		// if there is no next level, we have finished the game. go to game complete
		// if we got to another level, then we can enable the level begin
		if (hasNextLevel)
		{
			LevelBeginEntered();
		} else
		{
			GameCompleteEntered();
		}
			
	}
	
	// level begin
	
	public void LevelBeginEntered()
	{
		// Hides whichever screen led here (level select, level complete, fail or pause), so
		// callers need not hide it themselves.
		menuObjects[(int)current].SetActive(false);
		menuObjects[(int)menuScreen.levelBegin].SetActive(true);
		current = menuScreen.levelBegin;
		
		GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
		gameLogic.GetComponent<_input>().disabled = false;
		int level = gameLogic.GetComponent<_game>().currentLevel;
		gameLogic.GetComponent<_levelScreen>().DisplayLevelBeginMessage(level);
		gameLogic.GetComponent<_hud>().ResetLives();
		// The HUD and movement come on while the level begin message is still shown; current stays
		// levelBegin until LevelBeginContinue.
		TurnOnHUD(true);
	}
	
	/// <summary>
	/// Leaves the HUD alone because LevelBeginEntered already turned it on; current becomes HUD and
	/// the level timer restarts from zero.
	/// </summary>
	public void LevelBeginContinue()
	{
		menuObjects[(int)menuScreen.levelBegin].SetActive(false);
		current = menuScreen.HUD;
		game.GetComponent<_hazardMessageSystem>().LeftScreen();
		game.GetComponent<_game>().LateInitialiseCurrentLevel();

		currentLevel = game.GetComponent<_game>().currentLevel;

		Analytics.gua.sendEventHit("Level " + currentLevel.ToString(), "Level started");

		// Timer stuff
		timeToFinishLevel = 0;
	}
	
	// level fail

	public void LevelFailEntered()
	{
		// Repeated calls while the fail screen is up do nothing, so the sound, the try count and
		// the analytics event happen once per failure.
		if (current != menuScreen.levelFail)
		{
			GameObject audio = GameObject.FindGameObjectWithTag("audio");
			audio.GetComponent<_soundfx> ().PlaySoundEffect (_soundfx.soundFXType.uhoh);

			levelTries++;

			menuObjects[(int)current].SetActive(false);
			TurnOnHUD(false);

			game.GetComponent<_hazardMessageSystem>().EnteredScreen();

			menuObjects[(int)menuScreen.levelFail].SetActive(true);
			current = menuScreen.levelFail;

			currentLevel = game.GetComponent<_game> ().currentLevel;

			Analytics.gua.sendEventHit("Level " + currentLevel.ToString(), "Level failed");
		}
	}
	
	public void LevelFailContinue()
	{		
		GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
		gameLogic.GetComponent<_game>().RestartLevelBecauseDied();
		
		LevelBeginEntered();
	}

	// game complete
	
	public void GameCompleteEntered()
	{
		// Changing current to gameComplete makes the next Update set the weather objects.
		menuObjects[(int)current].SetActive(false);
		TurnOnHUD(false);
		menuObjects[(int)menuScreen.gameComplete].SetActive(true);
		
		GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
		cam.GetComponent<_cameraMovement>().SetGameCompleteAsTarget();
		
		current = menuScreen.gameComplete;

		Analytics.gua.sendEventHit("Game", "Completed");
	}
	
	/// <summary>
	/// Continue button stuff on gameComplete screen
	/// </summary>
	public void GameCompleteContinuePressed()
	{
		// Reset stuff
		GameObject gameLogic = GameObject.FindGameObjectWithTag("gameLogic");
		// The game state is reset before the screens change; moving current to start makes the
		// next Update set the weather again, since last is gameComplete.
		gameLogic.GetComponent<_game>().SetBackToStart();

		menuObjects[(int)current].SetActive(false);
		TurnOnHUD(false);

		// TurnOnHUD(false) has already disabled movement; this repeats it so that the start screen
		// matches the state Start leaves.
		DisableMovement(true);

		current = menuScreen.start;
		menuObjects[(int)current].SetActive(true);

		gameLogic.GetComponent<_hazardMessageSystem>().MainMenuEntered();

		// Puts the touch flags back to the state Start sets, so a new game begins with the walking
		// overlay.
		walkingTouchEnabled = true;
		tractorTouchEnabled = false;
		quadTouchEnabled = false;
	}
}
