// The scene the Unity host would load, built in code: game logic, audio, camera, the shared player, the four
// characters, quad bike, tractor, terrain and water, the menu screens with their buttons, weather and decor.
// The levels come from Levels.cs (BuildLevels).
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class FarmScene
{
    /// <summary>
    /// Static handles to the scene's main objects, filled in by Build; the level builders read
    /// characters, quad and tractor from here, so Build must set them before it calls BuildLevels.
    /// </summary>
    public static GameObject gameLogic, audio, mainCamera, sharedPlayer, quad, tractor, terrain, water, canvas;
    public static GameObject[] characters;
    /// <summary>
    /// Set in BuildGameLogic together with menu. Every later step that wires settings or buttons
    /// onto the game or the menu needs these two set first.
    /// </summary>
    public static _game game;
    public static _menuSystem menu;
    // the designer's "unlock to this level" setting on _game (0: off), read by the next Build
    public static int UnlockToThisLevel;

    // play false: the scene as designed, not loaded (the editor's edit mode)
    public static void Build(bool play = true)
    {
        // Opens the scene on the host before any object is created. LoadScene at the end of Build
        // then starts it only when play is true.
        Host.BeginScene();
        // The box is 10 high and centred at y -5, so its top lies at y 0. That top is the ground
        // every level places objects on.
        terrain = Obj("Terrain", null, new Vector3(500, -5, 400), "terrain");
        Box(terrain, new Vector3(2000, 10, 1400));
        // The water box is 1 high at y -0.5, so its top is also level with the ground at y 0. The
        // true argument makes it a trigger rather than a solid.
        water = Obj("Water", null, new Vector3(-40, -0.5f, 20), "water");
        Box(water, new Vector3(20, 1, 20), true);

        // The order of these calls matters. Btn reads the _soundfx on audio, BuildScreens wires
        // the quad's Dismount and the menu, and BuildWeatherAndDecor uses both menu and terrain.
        // Each must therefore run after the call that creates what it uses.
        BuildAudio();
        BuildCamera();
        sharedPlayer = Obj("SharedPlayer", null, Vector3.zero, "sharedPlayer");
        sharedPlayer.AddComponent<_playerMovement>();
        characters = new GameObject[4];
        // The four characters stand at x -10, -12, -14 and -16, each at z -10.
        for (int i = 0; i < 4; i++)
        {
            // lined up on the backdrop and active, as _level.player looks the first one up before a choice is made
            characters[i] = Person("Player" + (i + 1), null, new Vector3(-10 - 2 * i, 0, -10), "mainPlayer");
            characters[i].AddComponent<_player>().cameraTarget = Child(characters[i], "CameraTarget", new Vector3(0, 1, 0));
        }
        BuildQuad();
        BuildTractor();
        BuildGameLogic();
        BuildScreens();
        BuildWeatherAndDecor();

        // The levels are built last because their builders use characters, quad, tractor and the
        // cow materials, and BuildLevelSelect needs the finished array.
        _level[] levels = BuildLevels();
        int n = levels.Length;
        game.levels = levels;
        _musicFX music = audio.GetComponent<_musicFX>();
        // Each level gets a song by cycling through the first three songName values. Levels 0 to 4
        // get 0, 1, 2, 0 and 1, matching the three clips in music.songs.
        music.levelSongs = new _musicFX.songName[n];
        for (int i = 0; i < n; i++)
            music.levelSongs[i] = (_musicFX.songName)(i % 3);
        BuildLevelSelect(levels);
        // Level 0, the backdrop, gets no achievement, so there are n - 1 entries. With 11 levels,
        // entry i - 1 holds level i, for levels 1 to 10.
        AchievementData[] achievements = new AchievementData[n - 1];
        for (int i = 1; i < n; i++)
        {
            achievements[i - 1] = new AchievementData { Name = "Level " + i, Level = i };
            // The store IDs are filled through Set by member name. Both stores get the same ID
            // string.
            Set(achievements[i - 1], "GoogleID", "achievement.level" + i);
            Set(achievements[i - 1], "AppleID", "achievement.level" + i);
        }
        gameLogic.GetComponent<SocialHandler>().Achievements = achievements;
        // In edit mode the objects exist as designed, but the scene is not loaded and no frame
        // runs.
        if (!play)
            return;
        Host.LoadScene();
        Host.Frame();   // the first frame: every script has had its Start, the main menu shows

    }

    /// <summary>
    /// The offset is local to the parent. TransformPoint turns it into a world position using the
    /// parent's current position and rotation. On the quad at (-20, 0, 0) with no rotation, the
    /// offset (-0.5, 0.3, 0.7) lands at (-20.5, 0.3, 0.7).
    /// </summary>
    public static GameObject Child(GameObject parent, string name, Vector3 local, string tag = null)
    {
        return Obj(name, parent.transform, parent.transform.TransformPoint(local), tag);
    }

    // A character or a rider: body, collider, animator, ragdoll and the accessories it wears.
    static GameObject Person(string name, Transform parent, Vector3 position, string tag)
    {
        GameObject go = Obj(name, parent, position, tag);
        // A 70 kg body with drag 4, so a character slows quickly once it is no longer pushed.
        Rigidbody body = Body(go, false);
        body.mass = 70;
        body.drag = 4;
        // The 1.8 m box is centred 0.9 m up, so its bottom sits at the character's feet.
        Box(go, new Vector3(0.6f, 1.8f, 0.6f)).center = new Vector3(0, 0.9f, 0);
        go.AddComponent<Animator>();
        go.AddComponent<_ragdoll>();
        _playerAccessories wear = go.AddComponent<_playerAccessories>();
        wear.headpiece = Child(go, "Headpiece", new Vector3(0, 1.7f, 0));
        wear.helmet = Child(go, "Helmet", new Vector3(0, 1.7f, 0));
        wear.gloves = Child(go, "Gloves", new Vector3(0, 1, 0));
        wear.hands = Child(go, "Hands", new Vector3(0, 1, 0));
        // The helmet and gloves start hidden, while the headpiece and hands stay shown. The game
        // switches the helmet and gloves on for levels that need them.
        wear.helmet.SetActive(false);
        wear.gloves.SetActive(false);
        return go;
    }

    /// <summary>
    /// Makes four riders, one per character index, seated at the vehicle's origin as its children.
    /// Each rider is switched off until the game picks the one that matches the chosen character.
    /// </summary>
    static GameObject[] Riders(GameObject vehicle, string kind, string tag)
    {
        GameObject[] riders = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The name is kind plus 1 to 4, for example QuadRider1 to QuadRider4.
            riders[i] = Person(kind + (i + 1), vehicle.transform, vehicle.transform.position, tag);
            riders[i].AddComponent<_quadBoy>();
            Body(riders[i], true);
            // seated inside its vehicle's box: the pair is kept out of collisions
            Physics.IgnoreCollision(riders[i].GetComponent<Collider>(), vehicle.GetComponent<Collider>());
            // The rider is switched off only after its collider pair has been set to ignore each
            // other.
            riders[i].SetActive(false);
        }
        return riders;
    }

    // Emitters that only show: no reach, so they never hit anything (OnParticleCollision is the hose's).
    static ParticleSystem Quiet(ParticleSystem fx)
    {
        // With zero start speed, particles stay where they are emitted.
        fx.startSpeed = 0;
        return fx;
    }

    // An effect the game shows when it needs it: not playing at load, and switched off unless the game only plays it (the splash).
    static ParticleSystem FxRig(string name, bool active = false)
    {
        // The particle system sits under its own holder object. The holder, not the system, is
        // what gets switched on and off.
        ParticleSystem fx = Quiet(Particles(name + "Particles", Obj(name, null, Vector3.zero).transform, Vector3.zero));
        fx.playOnAwake = false;
        // Only the splash rig is passed true, so it is the only one active at load.
        fx.transform.parent.gameObject.SetActive(active);
        return fx;
    }

    static void BuildAudio()
    {
        audio = Obj("Audio", null, Vector3.zero, "audio");
        _soundfx fx = audio.AddComponent<_soundfx>();
        string[] types = System.Enum.GetNames(typeof(_soundfx.soundFXType));
        fx.audioClips = new AudioSource[types.Length];
        // The loop starts at 1, so slot 0, the first soundFXType, is left without a clip. The uhoh
        // clip alone gets 1.5 rather than 1 as Sound's third argument.
        for (int i = 1; i < types.Length; i++)
            fx.audioClips[i] = Sound(audio, types[i], i == (int)_soundfx.soundFXType.uhoh ? 1.5f : 1f);
        fx.ambience = Sound(audio, "Ambience", 30, true);
        fx.clipVolume = 1;
        _musicFX music = audio.AddComponent<_musicFX>();
        // Three looping songs. Their order is the order the songName values index in _musicFX.
        music.songs = new[] { Sound(audio, "HappyAlley", 90, true), Sound(audio, "LifeOfRiley", 90, true), Sound(audio, "RoboWestern", 90, true) };
        music.volume = 1;
        music.currentSong = _musicFX.songName.None;
    }

    static void BuildCamera()
    {
        mainCamera = Obj("MainCamera", null, new Vector3(100, 20, -30), "MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioListener>();
        _cameraMovement cam = mainCamera.AddComponent<_cameraMovement>();
        cam.gameTarget = Obj("MapView", null, new Vector3(100, 10, 30));
        cam.gameCompleteTarget = Obj("GameCompleteView", null, new Vector3(0, 5, 10));
        cam.positionOffset = new Vector3(0, -3, 7);
        cam.lookAtOffset = Vector3.zero;
        cam.rotationOffset = Vector3.zero;
    }

    static void BuildQuad()
    {
        // A 5000 kg body, so a 70 kg character bumping into it barely moves it.
        quad = Obj("Quad", null, new Vector3(-20, 0, 0), "quad");
        Body(quad, true).mass = 5000;
        // the box holds the point 1 m up that the ground check casts down from, so the ray misses the quad itself
        Box(quad, new Vector3(1.2f, 1.2f, 2)).center = new Vector3(0, 0.6f, 0);
        _atv atv = quad.AddComponent<_atv>();
        quad.AddComponent<CarControl>();
        // Slot 0 of the vehicle sounds is left empty, and only slot 1 holds the idle loop.
        quad.AddComponent<_vehicleSounds>().vehicleSounds = new[] { null, Sound(quad, "QuadIdling", 2, true) };
        atv.quadMeshCollider = quad.AddComponent<MeshCollider>();
        // Unity expects only one active AudioListener, and the main camera already has one. The
        // vehicle's own listener is therefore added switched off.
        quad.AddComponent<AudioListener>().enabled = false;
        atv.quadWheels = new[] {
            Child(quad, "WheelFrontLeft", new Vector3(-0.5f, 0.3f, 0.7f)), Child(quad, "WheelFrontRight", new Vector3(0.5f, 0.3f, 0.7f)),
            Child(quad, "WheelRearLeft", new Vector3(-0.5f, 0.3f, -0.7f)), Child(quad, "WheelRearRight", new Vector3(0.5f, 0.3f, -0.7f)) };
        // The marker floats 2.2 m up and turns 90 degrees a second about the vertical axis, a full
        // turn every 4 s.
        atv.AvailableEffect = Child(quad, "AvailableEffect", new Vector3(0, 2.2f, 0));
        atv.AvailableEffect.AddComponent<Rotator>().RotationSpeed = new Vector3(0, 90, 0);
        atv.Headlamp = Child(quad, "Headlamp", new Vector3(0, 0.8f, 1));
        atv.Headlamp.AddComponent<Light>();
        atv.Headlamp.SetActive(false);
        atv.DustEffect = new[] { Quiet(Particles("DustLeft", quad.transform, quad.transform.TransformPoint(new Vector3(-0.5f, 0.2f, -1)))),
            Quiet(Particles("DustRight", quad.transform, quad.transform.TransformPoint(new Vector3(0.5f, 0.2f, -1)))) };
        // At 1.5 m, the roll-check trigger sits above the 1.2 m top of the quad's box.
        GameObject roll = Child(quad, "RollCheck", new Vector3(0, 1.5f, 0));
        atv.rollCheck = Box(roll, new Vector3(0.4f, 0.2f, 0.4f), true);
        roll.AddComponent<_rolledCheck>().quad = quad;
        atv.riderPrefabs = Riders(quad, "QuadRider", "rider");
        atv.mainCamera = mainCamera;
        mainCamera.GetComponent<_cameraMovement>().atvTarget = Child(quad, "CameraTarget", new Vector3(0, 1, 2));
    }

    static void BuildTractor()
    {
        tractor = Obj("Tractor", null, new Vector3(65, 0, 25), "tractor");
        Body(tractor, true).mass = 5000;
        // The 2.5 m box is centred 1.25 m up, so it stands on the ground.
        Box(tractor, new Vector3(2.5f, 2.5f, 4)).center = new Vector3(0, 1.25f, 0);
        tractor.AddComponent<_vehicleMovement>();
        _tractor tr = tractor.AddComponent<_tractor>();
        tractor.AddComponent<_vehicleSounds>().vehicleSounds = new[] { null, Sound(tractor, "TractorIdling", 2, true) };
        tractor.AddComponent<AudioListener>().enabled = false;
        // This trigger is centred 3.5 m behind the tractor's origin and is 3 m deep, so it covers
        // 2 to 5 m behind the tractor.
        Box(Child(tractor, "CheckBehind", new Vector3(0, 1, -3.5f)), new Vector3(3, 2, 3), true);
        mainCamera.GetComponent<_cameraMovement>().tractorTarget = Child(tractor, "CameraTarget", new Vector3(0, 2, 2));
        tr.riderPrefabs = Riders(tractor, "TractorRider", "tractorRider");
        // The turn comes after the children are placed. Their offsets are therefore laid out along
        // the unturned axes and then turn with the tractor: "behind" at -z ends up on the +x side.
        tractor.transform.eulerAngles = new Vector3(0, 270, 0);
    }

    static void BuildGameLogic()
    {
        gameLogic = Obj("GameLogic", null, Vector3.zero, "gameLogic");
        // Start order matters: _game initialises the messages that _menuSystem.Start uses
        game = gameLogic.AddComponent<_game>();
        gameLogic.AddComponent<_hazardMessageSystem>();
        gameLogic.AddComponent<_hud>();
        // Each points award adds 100.
        gameLogic.AddComponent<_points>().pointsIncrease = 100;
        gameLogic.AddComponent<_inventory>();
        gameLogic.AddComponent<_input>();
        gameLogic.AddComponent<_levelScreen>();
        gameLogic.AddComponent<_particleEffects>();
        gameLogic.AddComponent<_splatManager>();
        SocialHandler social = gameLogic.AddComponent<SocialHandler>();
        Set(social, "GoogleLeaderboardID", "leaderboard.points");
        Set(social, "AppleLeaderboardID", "leaderboard.points");
        menu = gameLogic.AddComponent<_menuSystem>();

        game.UnlockToThisLevel = UnlockToThisLevel;
        game.characters = characters;
        game.player = sharedPlayer;
        game.quad = quad;
        game.fxCheckpointParticleSystem = FxRig("CheckpointFX");
        game.fxSplashParticleSystem = FxRig("SplashFX", true);
        game.fxCheckpointPerfect = FxRig("PerfectFX");
        game.fxCheckpointComplete = FxRig("CompleteFX");

        // One prefab per particleType name, in enum order. The array index therefore equals the
        // enum value.
        string[] effects = System.Enum.GetNames(typeof(_particleEffects.particleType));
        GameObject[] prefabs = new GameObject[effects.Length];
        for (int i = 0; i < effects.Length; i++)
        {
            prefabs[i] = Obj(effects[i] + "Effect", null, Vector3.zero);
            Quiet(prefabs[i].AddComponent<ParticleSystem>());
            Host.MakePrefab(prefabs[i]);
        }
        gameLogic.GetComponent<_particleEffects>().effectPrefabs = prefabs;

        GameObject sparkle = Obj("PointsFX", null, Vector3.zero);
        sparkle.AddComponent<_billboard>();
        Quiet(Particles("Sparkle1", sparkle.transform, Vector3.zero));
        Quiet(Particles("Sparkle2", sparkle.transform, Vector3.zero));
        // The sparkle starts hidden. _points receives it to show when points are earned.
        sparkle.SetActive(false);
        gameLogic.GetComponent<_points>().pointsFX = sparkle;
    }

    static Text Label(Transform parent, string name, string text)
    {
        GameObject go = Obj(name, parent, parent.position);
        go.AddComponent<CanvasRenderer>();
        Text t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(Transform parent, string name, UnityAction action)
    {
        Button b = Obj(name, parent, parent.position).AddComponent<Button>();
        // The click sound is added before the action, and UnityEvent calls listeners in the order
        // they were added, so the click plays first. A null action gives a button that only
        // clicks; callers may add listeners later.
        b.onClick.AddListener(audio.GetComponent<_soundfx>().PlayButtonClick);
        if (action != null)
            b.onClick.AddListener(action);
        return b;
    }

    static RawImage Pic(Transform parent, string name)
    {
        GameObject go = Obj(name, parent, parent.position);
        go.AddComponent<CanvasRenderer>();
        RawImage image = go.AddComponent<RawImage>();
        image.texture = BlankTexture();
        return image;
    }

    /// <summary>
    /// One blank texture per enum name, named after it. The index equals the enum value, which is
    /// how the icon and item arrays are looked up.
    /// </summary>
    static Texture[] Textures(System.Type names)
    {
        string[] all = System.Enum.GetNames(names);
        Texture[] textures = new Texture[all.Length];
        for (int i = 0; i < all.Length; i++)
        {
            textures[i] = BlankTexture();
            textures[i].name = all[i];
        }
        return textures;
    }

    /// <summary>
    /// Only valid once BuildScreens has filled menu.menuObjects in menuScreen order.
    /// </summary>
    static Transform UI(_menuSystem.menuScreen screen)
    {
        return menu.menuObjects[(int)screen].transform;
    }

    static void BuildScreens()
    {
        canvas = Obj("Canvas", null, Vector3.zero);
        gameLogic.GetComponent<_hud>().canvas = canvas.AddComponent<Canvas>();
        string[] names = System.Enum.GetNames(typeof(_menuSystem.menuScreen));
        menu.menuObjects = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
            menu.menuObjects[i] = Obj(char.ToUpper(names[i][0]) + names[i].Substring(1) + "Screen", canvas.transform, Vector3.zero);
        SocialHandler social = gameLogic.GetComponent<SocialHandler>();
        _input input = gameLogic.GetComponent<_input>();
        _hazardMessageSystem messages = gameLogic.GetComponent<_hazardMessageSystem>();

        Transform s = UI(_menuSystem.menuScreen.start);
        Label(s, "Title", "Farm Safety");
        Btn(s, "Play", menu.MainMenuPlayClicked);
        Btn(s, "Credits", menu.CreditsClicked);
        Btn(s, "ForParents", menu.ParentsClicked);
        social.LeaderboardButton = Btn(s, "Leaderboard", null);
        social.AchievementsButton = Btn(s, "Achievements", null);

        s = UI(_menuSystem.menuScreen.HUD);
        Btn(s, "Pause", menu.PauseButtonClicked);
        GameObject help = Obj("HelpMessage", s, Vector3.zero);
        messages.uiHelpObject = help;
        messages.textHelpObject = Label(help.transform, "Hint", "").gameObject;
        messages.iconRawImage = Pic(help.transform, "HintIcon");
        messages.iconTextures = Textures(typeof(_hazardMessageSystem.hintMessageIcon));
        Button clear = Btn(help.transform, "ClearHint", input.ClearHintMessage);
        // Besides clearing the message in _input, the button also hides the help panel straight
        // away.
        clear.onClick.AddListener(() => help.SetActive(false));
        GameObject hazard = Obj("HazardMessage", s, Vector3.zero);
        messages.uiHazardObject = hazard;
        messages.textHazardObject = Label(hazard.transform, "Hazard", "").gameObject;
        string[] hazards = System.Enum.GetNames(typeof(_hazardMessageSystem.hazardMessageType));
        messages.hazardMessages = new string[hazards.Length];
        for (int i = 0; i < hazards.Length; i++)
        {
            // Puts a space before each capital letter and lower-cases the whole name. A name such
            // as fellInWater becomes "fell in water", then "Ouch! Fell in water.".
            string words = Regex.Replace(hazards[i], "([A-Z])", " $1").ToLowerInvariant();
            messages.hazardMessages[i] = "Ouch! " + char.ToUpper(words[0]) + words.Substring(1) + ".";
        }
        _hud hud = gameLogic.GetComponent<_hud>();
        // Three life icons for the HUD.
        hud.lives = new[] { Pic(s, "Life1").gameObject, Pic(s, "Life2").gameObject, Pic(s, "Life3").gameObject };
        _points points = gameLogic.GetComponent<_points>();
        points.textObject = Label(s, "Points", "0").gameObject;
        points.shadowObject = Label(s, "PointsShadow", "0").gameObject;
        _inventory inventory = gameLogic.GetComponent<_inventory>();
        inventory.inventoryImage = Pic(s, "Inventory");
        inventory.itemImages = Textures(typeof(_inventory.displayedItem));
        hud.cowpatSplat = Obj("CowpatSplat", s, Vector3.zero);
        // A 2 s clip with no curves, registered under the name cowpatSplat.
        AnimationClip splatClip = new AnimationClip { length = 2 };
        hud.cowpatSplat.AddComponent<Animation>().AddClip(splatClip, "cowpatSplat");
        // Four splat images. Each fades on its own through SplatFade, and the pool is handed to
        // _splatManager.
        GameObject[] splats = new GameObject[4];
        for (int i = 0; i < splats.Length; i++)
        {
            splats[i] = Pic(s, "Splat" + (i + 1)).gameObject;
            splats[i].AddComponent<_hudCorrection>();
            splats[i].AddComponent<SplatFade>();
        }
        gameLogic.GetComponent<_splatManager>().cowpats = splats;
        _compass compass = Obj("Compass", s, Vector3.zero).AddComponent<_compass>();
        compass.indicator = Obj("Needle", compass.transform, Vector3.zero).AddComponent<RectTransform>();
        // The compass measures from the main camera, not the player, toward the farmhouse at (500,
        // 0, 120).
        compass.player = mainCamera.transform;
        compass.target = Obj("Farmhouse", null, new Vector3(500, 0, 120)).transform;

        s = UI(_menuSystem.menuScreen.levelComplete);
        Label(s, "Title", "Level complete!");
        Label(s, "Prompt", "Press any key to continue");
        Pic(s, "Radial").gameObject.AddComponent<_radialEffect>().rotationSpeed = 45;

        s = UI(_menuSystem.menuScreen.pause);
        Label(s, "Title", "Paused");
        Btn(s, "Continue", menu.PauseButtonContinueClicked);
        Btn(s, "MuteMusic", menu.PauseStopMusicClicked);
        Btn(s, "MuteSound", menu.PauseStopSoundClicked);
        Btn(s, "Restart", menu.PauseRestartClicked);
        Btn(s, "Quit", menu.PauseQuitButtonClicked);
        GameObject sheep = Obj("BouncingSheep", s, Vector3.zero);
        Animation bounce = sheep.AddComponent<Animation>();
        // A very long empty clip started at once, so the bounce animation keeps running while the
        // pause screen is up.
        bounce.AddClip(new AnimationClip { length = 1000 }, "bounce");
        bounce.Play("bounce");
        sheep.AddComponent<AnimationExtras>();

        s = UI(_menuSystem.menuScreen.forParents);
        Label(s, "Title", "For parents");
        Label(s, "Info", "Farms are busy places. This game shows children the dangers and how to stay safe.");
        Btn(s, "Next", menu.ParentsNextClicked);
        Btn(s, "Done", menu.ParentsDoneClicked);
        Btn(s, "Website", menu.ParentsWebsiteClicked);

        s = UI(_menuSystem.menuScreen.credits);
        GameObject scroll = Obj("CreditsScroll", s, Vector3.zero);
        scroll.AddComponent<ScrollRect>();
        scroll.AddComponent<ScrollingCreditsContent>();
        Label(scroll.transform, "Credits", "Design, code, art and music: the farm safety team");
        Btn(s, "Done", menu.CreditsDoneClicked);

        // The quadTouch screen has a single button, which calls the quad's Dismount.
        Btn(UI(_menuSystem.menuScreen.quadTouch), "Dismount", quad.GetComponent<_atv>().Dismount);

        s = UI(_menuSystem.menuScreen.quitConfirm);
        Label(s, "Question", "Quit to the main menu?");
        Btn(s, "ContinuePlaying", menu.QuitConfirmContinueClicked);
        Btn(s, "MainMenu", menu.QuitConfirmQuitClicked);

        s = UI(_menuSystem.menuScreen.characterSelect);
        Label(s, "Title", "Choose your character");
        Btn(s, "Character1", menu.CharacterOneSelected);
        Btn(s, "Character2", menu.CharacterTwoSelected);
        Btn(s, "Character3", menu.CharacterThreeSelected);
        Btn(s, "Character4", menu.CharacterFourSelected);

        s = UI(_menuSystem.menuScreen.levelBegin);
        _levelScreen levelScreen = gameLogic.GetComponent<_levelScreen>();
        levelScreen.levelNumObject = Label(s, "LevelNumber", "").gameObject;
        levelScreen.levelMessageObject = Label(s, "LevelMessage", "").gameObject;
        Label(s, "Prompt", "Press any key to begin");

        s = UI(_menuSystem.menuScreen.gameComplete);
        Label(s, "Title", "Well done! You finished the game.");
        Btn(s, "Continue", menu.GameCompleteContinuePressed);
        Btn(s, "ForParents", menu.ParentsClicked);

        s = UI(_menuSystem.menuScreen.levelFail);
        Label(s, "Title", "Uh-oh! You lost all your lives.");
        Label(s, "Prompt", "Press any key to try again");

        s = UI(_menuSystem.menuScreen.forParents2);
        Label(s, "Info", "Talk with your children about the farm's rules: helmets, gates, animals and water.");
        Btn(s, "Done", menu.ParentsDoneClicked);

        s = UI(_menuSystem.menuScreen.rosieIntro);
        Label(s, "Intro", "Hi, I'm Rosie! Help me get the jobs done on the farm, safely.");
        Btn(s, "Play", menu.RosieIntroPlay);

        Label(UI(_menuSystem.menuScreen.levelSelect), "Title", "Choose a level");
        menu.LevelAvailable = BlankMaterial();
        menu.LevelAvailable.name = "LevelAvailable";
        menu.LevelUnavailable = BlankMaterial();
        menu.LevelUnavailable.name = "LevelUnavailable";

        // The splash is a child of the canvas but is not one of menuObjects, so the loop below
        // leaves it alone. It is switched off here on its own.
        game.screen = Obj("Splash", canvas.transform, Vector3.zero);
        game.textObject = Label(game.screen.transform, "Countdown", "").gameObject;
        game.screen.SetActive(false);
        // Only the start screen stays active at load, and every other menu screen is hidden.
        foreach (GameObject screen in menu.menuObjects)
            screen.SetActive(screen == menu.menuObjects[(int)_menuSystem.menuScreen.start]);
    }

    /// <summary>
    /// One button per playable level, skipping level 0, so button and image index i - 1 belongs to
    /// level i. With 11 levels there are 10 buttons. The free-roaming level is titled "Free
    /// Roaming" rather than by its number.
    /// </summary>
    static void BuildLevelSelect(_level[] levels)
    {
        Transform s = UI(_menuSystem.menuScreen.levelSelect);
        menu.levelSelectButtons = new _levelSelectButton[levels.Length - 1];
        menu.levelSelectImages = new Sprite[levels.Length - 1];
        for (int i = 1; i < levels.Length; i++)
        {
            menu.levelSelectImages[i - 1] = BlankSprite();
            _levelSelectButton b = Btn(s, "Level" + i, null).gameObject.AddComponent<_levelSelectButton>();
            b.LevelNumID = i;
            // The button reference comes from the same object that Btn created, so its click sound
            // is already wired.
            b.Button = b.GetComponent<Button>();
            b.Title = Label(b.transform, "Level" + i + "Title", levels[i].IsFreeRoamingLevel ? "Free Roaming" : "Level " + i);
            b.Description = Label(b.transform, "Level" + i + "Description", "");
            b.Image = Obj("Level" + i + "Image", b.transform, Vector3.zero).AddComponent<Image>();
            menu.levelSelectButtons[i - 1] = b;
        }
    }

    static void BuildWeatherAndDecor()
    {
        GameObject rain = Particles("Rain", null, new Vector3(100, 30, 30)).gameObject;
        // A 90 degree turn about x points the emitter's forward axis straight down.
        rain.transform.eulerAngles = new Vector3(90, 0, 0);
        Quiet(rain.GetComponent<ParticleSystem>());
        GameObject lightning = Obj("Lightning", null, new Vector3(100, 40, 60));
        lightning.AddComponent<Light>().intensity = 0.5f;
        // 16000 samples at 8000 Hz in one channel make a 2 s clip. It is created empty.
        lightning.AddComponent<FX_Lightning>().thunderclap = AudioClip.Create("Thunder", 16000, 1, 8000, false);
        // Rain and lightning are the objects the menu switches on for weather. Nothing is listed
        // for switching off.
        menu.WeatherEnable = new[] { rain, lightning };
        menu.WeatherDisable = new GameObject[0];

        // hidden in the editor to keep the view clear, shown when the game runs
        GameObject scenery = Obj("Scenery", null, new Vector3(500, 0, 150));
        scenery.AddComponent<MeshRenderer>();
        scenery.SetActive(false);
        // The terrain's AutoUnhide carries the scenery in its list of targets to unhide.
        terrain.AddComponent<AutoUnhide>().UnhideTargets = new[] { scenery };

        // developer tools kept in the scene, switched off
        GameObject tools = Obj("DeveloperTools", null, Vector3.zero);
        tools.AddComponent<_ragdollTest>();
        tools.AddComponent<_restart>();
        tools.AddComponent<_lessGravity>();
        // The holder is inactive, so the three tools on it do not run.
        tools.SetActive(false);
    }
}

// Stands in for the splat image's fade-out animation clip: the image fades out over a few seconds, then the
// splat manager takes it back.
public class SplatFade : MonoBehaviour
{
    /// <summary>
    /// The fade time in seconds. At 0, the division gives infinity and the alpha drops to 0 in the
    /// first frame.
    /// </summary>
    public float seconds = 3;

    /// <summary>
    /// Each frame lowers the alpha by the share of the fade time that has passed, first capping it
    /// at 1 and never going below 0. With 3 s at 60 frames a second, each frame takes about 0.0056,
    /// so a full-alpha image reaches 0 after 3 s. It needs a RawImage on the same object, which Pic
    /// provides.
    /// </summary>
    void Update()
    {
        RawImage image = GetComponent<RawImage>();
        Color c = image.color;
        c.a = Mathf.Max(0, Mathf.Min(c.a, 1) - Time.deltaTime / seconds);
        image.color = c;
    }
}
