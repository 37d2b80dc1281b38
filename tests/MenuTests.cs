/*
 * Checks the front end: the start screen with music and weather, the path from intro through
 * character and level select to play, credits scrolling, the parents' pages, the pause menu's
 * mute, restart and quit, and level select for the free roaming level. MenuFlowTest gives short
 * access to the menu's current screen, whether a screen's object is active, the chosen player's
 * position, level buttons and points. Its NextRun unloads and rebuilds the scene while keeping
 * saved PlayerPrefs. Commands go through the console, and results are read from menu state, screen
 * text and the log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = _menuSystem.menuScreen;

// Shared by MenuTests and FlowTests.
public abstract class MenuFlowTest : GameTest
{
    protected static S Current => FarmScene.menu.current;

    /// <summary>
    /// Indexes menuObjects by the screen's enum value, so the array must follow the enum's order.
    /// </summary>
    protected static bool Shown(S screen) => FarmScene.menu.menuObjects[(int)screen].activeSelf;

    protected static Vector3 PlayerAt => FarmScene.game.characters[FarmScene.game.currentCharacter].transform.position;

    /// <summary>
    /// Levels are numbered from 1 and the button array from 0, so level 1 is element 0.
    /// </summary>
    protected static _levelSelectButton LevelButton(int level) => FarmScene.menu.levelSelectButtons[level - 1];

    protected static _points Points => FarmScene.gameLogic.GetComponent<_points>();

    // The game closed and started again on the same machine.
    protected static void NextRun()
    {
        // The PlayerPrefs folder set up by GameTest stays in place, so saved values carry over
        // into the rebuilt scene.
        Host.UnloadScene();
        FarmScene.Build();
    }
}

public class MenuTests : MenuFlowTest
{
    [Fact]
    public void J1_StartShowsMainMenuWithMusicAndWeatherAndEscapeQuits()
    {
        Assert.Equal(S.start, Current);
        Assert.True(Shown(S.start));
        _musicFX music = FarmScene.audio.GetComponent<_musicFX>();
        Assert.Equal(music.levelSongs[1], music.currentSong);
        Assert.True(music.songs[(int)music.currentSong].isPlaying);
        Assert.All(FarmScene.menu.WeatherEnable, w => Assert.True(w.activeInHierarchy));
        Assert.False(Application.isQuitRequested);

        // Escape on the start screen requests that the application quit, and Execute returns false
        // for it.
        Assert.False(FarmConsole.Execute("press Escape"));
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void J2_NewGameGoesThroughIntroCharacterAndLevelSelectToPlay()
    {
        AudioSource click = FarmScene.audio.GetComponent<_soundfx>().audioClips[(int)_soundfx.soundFXType.buttonClick];
        Do("click Play");
        Assert.Equal(S.rosieIntro, Current);
        Assert.True(click.isPlaying);
        Do("click Play");
        Assert.Contains("Buttons: Character1, Character2, Character3, Character4", Screen());
        Do("click Character2");
        Assert.Equal(S.levelSelect, Current);
        // On a fresh save only level 1 is available, and the ninth button, the free roaming level,
        // is hidden.
        Assert.Same(FarmScene.menu.LevelAvailable, LevelButton(1).Image.material);
        Assert.Same(FarmScene.menu.LevelUnavailable, LevelButton(2).Image.material);
        Assert.False(LevelButton(9).gameObject.activeSelf);

        // Clicking the locked level 2 keeps level select showing but still plays the click sound.
        Do("wait 1", "click Level2");
        Assert.Equal(S.levelSelect, Current);
        Assert.True(click.isPlaying);
        Do("click Level1");
        Assert.Equal(S.levelBegin, Current);
        Assert.Contains("LevelNumber: Level 1", Screen());
        Assert.Contains("LevelMessage: " + FarmScene.game.levels[1].LevelBeginMessage, Screen());

        // Space starts play with only the chosen character active, and holding W for one second
        // walks it to between z 2.5 and 3.5.
        Do("press Space");
        Assert.Equal(S.HUD, Current);
        Assert.True(Shown(S.HUD));
        Assert.Contains("Hint: Walk to the flag", Screen());
        Assert.Single(FarmScene.characters, c => c.activeSelf);
        Assert.True(FarmScene.characters[FarmScene.game.currentCharacter].activeSelf);
        Do("hold W 1");
        Assert.InRange(PlayerAt.z, 2.5f, 3.5f);
    }

    [Fact]
    public void J3_CreditsScrollWrapAndReturnByDoneOrEscape()
    {
        Do("click Credits");
        Assert.Equal(S.credits, Current);
        ScrollRect scroll = FarmScene.menu.menuObjects[(int)S.credits].GetComponentsInChildren<ScrollRect>()[0];
        // After 10 seconds the scroll is near 0.7, and after 35 it is back between 0.9 and 1, the
        // top of the normalized range, so the credits have wrapped.
        Do("wait 10");
        Assert.InRange(scroll.verticalNormalizedPosition, 0.65f, 0.75f);
        Do("wait 25");
        Assert.InRange(scroll.verticalNormalizedPosition, 0.9f, 1f);

        Do("click Done");
        Assert.Equal(S.start, Current);
        Assert.False(Shown(S.credits));
        Do("click Credits", "press Escape");
        Assert.Equal(S.start, Current);
        Assert.False(Shown(S.credits));
    }

    [Fact]
    public void J4_ForParentsPagesAndWebsiteLink()
    {
        // The Website button logs a request to open the site and an analytics event.
        Do("click ForParents", "click Website");
        Assert.Contains("OpenURL: http://www.rural-safety.example", log);
        Assert.Contains("Analytics event: game / welvavias website clicked", log);

        Do("click Next");
        Assert.Equal(S.forParents2, Current);
        Assert.False(Shown(S.forParents));
        Do("click Done");
        Assert.Equal(S.start, Current);
        Assert.False(Shown(S.forParents2));

        Do("click ForParents", "click Done");
        Assert.Equal(S.start, Current);
        Do("click ForParents", "press Escape");
        Assert.Equal(S.start, Current);
        // Escape from either parents' page returns straight to the start screen and hides both
        // pages.
        Do("click ForParents", "click Next", "press Escape");
        Assert.Equal(S.start, Current);
        Assert.False(Shown(S.forParents) || Shown(S.forParents2));
        Assert.True(Shown(S.start));

        PlayLevel(10);
        // From the game-complete screen, ForParents opens the first parents' page and hides the
        // game-complete screen.
        Do("hold W 9", "press Space", "click ForParents");
        Assert.Equal(S.forParents, Current);
        Assert.False(Shown(S.gameComplete));
    }

    [Fact]
    public void J5_PauseStopsPlayMutesRestartsAndQuits()
    {
        PlayLevel(1);
        Do("hold W 2.2", "click Pause");
        Assert.Equal(S.pause, Current);
        Assert.False(Shown(S.HUD));
        float z = PlayerAt.z;
        // While paused, held keys do not move the player; after Continue, half a second of walking
        // moves it more than one unit.
        Do("hold W 1");
        Assert.Equal(z, PlayerAt.z);
        Do("click Continue", "hold W 0.5");
        Assert.True(Shown(S.HUD));
        Assert.True(PlayerAt.z > z + 1);

        Do("press Escape");
        Assert.Equal(S.pause, Current);
        _musicFX music = FarmScene.audio.GetComponent<_musicFX>();
        AudioSource song = music.songs[(int)music.currentSong];
        // Each mute button toggles: music mute stops and restarts the current song, and sound mute
        // sets and clears AudioListener.pause.
        Do("click MuteMusic");
        Assert.False(song.isPlaying);
        Do("click MuteMusic");
        Assert.True(song.isPlaying);
        Do("click MuteSound");
        Assert.True(AudioListener.pause);
        Do("click MuteSound");
        Assert.False(AudioListener.pause);

        Assert.Equal(100, Points.currentPoints);
        // Restart returns to the begin screen with the player at z 0 and the 100 points earned at
        // level 1's first checkpoint removed.
        Do("click Restart");
        Assert.Equal(S.levelBegin, Current);
        Assert.Equal(0, PlayerAt.z);
        Assert.Equal(0, Points.currentPoints);

        Do("press Space", "click Pause", "click Quit");
        Assert.Equal(S.quitConfirm, Current);
        // ContinuePlaying cancels the quit and goes back to the HUD; the later route through
        // MainMenu ends on the start screen with the HUD and quit confirmation hidden.
        Do("click ContinuePlaying");
        Assert.Equal(S.HUD, Current);
        Assert.True(Shown(S.HUD));
        Do("press Escape", "press Escape", "click MainMenu");
        Assert.Equal(S.start, Current);
        Assert.True(Shown(S.start));
        Assert.False(Shown(S.HUD) || Shown(S.quitConfirm));
    }

    [Fact]
    public void LevelSelect_UnlockedFreeRoamingLevelShowsAndBeginsAsFreeRoaming()
    {
        // Level 9 is unlocked through the saved highest level instead of PlayLevel, which would
        // also press Space past the begin screen that is being checked.
        PlayerPrefs.SetInt(_game.MaxLevelKey, 9);
        Do("click Play", "click Play", "click Character1", "click Level9");
        Assert.Equal(S.levelBegin, Current);
        Assert.Contains("LevelNumber: Free Roaming", Screen());
    }
}
