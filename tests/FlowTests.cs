/*
 * Follows the game across screens and runs. Completing levels stores points and the highest level
 * reached. Losing every life leads to the fail screen and a restart from the save checkpoint.
 * Hints and hazard messages appear and clear, points are added, kept between runs and rolled back
 * on restart, and social reports are logged. Steps go through the console and PlayLevel; results
 * are read through Current, Screen, the log and PlayerPrefs, and NextRun rebuilds the scene with
 * the same saved values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = _menuSystem.menuScreen;

public class FlowTests : MenuFlowTest
{
    [Fact]
    public void J6_LevelCompleteStoresUnlocksReportsAndLeadsOnToGameComplete()
    {
        PlayLevel(1);
        Transform perfect = FarmScene.game.fxCheckpointPerfect.transform.parent;
        // Neither checkpoint effect is shown before play, so an active parent later shows that
        // finishing the level chose the perfect effect, placed here at z 21.
        Assert.False(perfect.gameObject.activeSelf || FarmScene.game.fxCheckpointComplete.transform.parent.gameObject.activeSelf);
        Assert.False(FarmScene.game.fxSplashParticleSystem.isPlaying);
        Do("hold W 7.2");
        Assert.Equal(S.levelComplete, Current);
        Assert.True(perfect.gameObject.activeSelf);
        Assert.Equal(21, perfect.position.z);
        Assert.Equal(300, PlayerPrefs.GetInt("points"));
        // Finishing level 1 raises the saved highest level from 1 to 2.
        Assert.Equal(2, PlayerPrefs.GetInt(_game.MaxLevelKey));
        // The up arrow is ignored on the level-complete screen; Space moves on to level 2's begin
        // screen.
        Do("press UpArrow");
        Assert.Equal(S.levelComplete, Current);
        Do("press Space");
        Assert.Equal(S.levelBegin, Current);
        Assert.Contains("LevelNumber: Level 2", Screen());

        Do("press Space", "press Escape", "press Escape", "press Escape");
        PlayLevel(10);
        // Finishing level 10 and pressing Space shows the game-complete screen and sets the
        // current level back to 1.
        Do("hold W 9", "press Space");
        Assert.Equal(S.gameComplete, Current);
        Assert.Equal(1, FarmScene.game.currentLevel);
        // Continue returns to the start screen, where the Leaderboard click logs the current
        // points as the best score.
        Do("click Continue", "click Leaderboard");
        Assert.Equal(S.start, Current);
        Assert.Contains("Leaderboard leaderboard.points: best score " + Points.currentPoints, log);
    }

    [Fact]
    public void J7_LosingAllLivesFailsAfterThreeSecondsAndRestartsFromTheSaveCheckpoint()
    {
        PlayLevel(3);
        // This route ends in water, which takes every life in one hit; the life icons are hidden
        // but the list keeps its entries.
        Do("hold W 8.2", "hold A 1.3", "hold W 1");
        _hud hud = _hud.Instance;
        Assert.All(hud.lives, life => Assert.False(life.activeSelf));
        // The fail screen waits about three seconds: at 2.4 seconds the HUD is still current, and
        // 0.6 seconds later the fail screen shows and the uh-oh sound plays.
        Do("wait 2.4");
        Assert.Equal(S.HUD, Current);
        Do("wait 0.6");
        Assert.Equal(S.levelFail, Current);
        Assert.True(FarmScene.audio.GetComponent<_soundfx>().audioClips[(int)_soundfx.soundFXType.uhoh].isPlaying);

        // Space restarts from the save checkpoint, index 2, with three lives, one hazard to fix
        // there, every gate open and the cow not pathfinding; Single throws unless exactly one
        // hazard has a cow.
        Do("press Space");
        Assert.Equal(S.levelBegin, Current);
        Assert.Equal(3, hud.currentLife);
        Assert.All(hud.lives, life => Assert.True(life.activeSelf));
        _level level = FarmScene.game.levels[3];
        Assert.Equal(2, level.currentCheckpoint);
        Assert.Equal(1, level.Checkpoints[2].Checkpoint.numHazardsToFix);
        Assert.All(level.GetComponentsInChildren<_gate>(), gate => Assert.True(gate.isOpen));
        Assert.False(level.hazards.Select(h => h.GetComponent<_cow>()).Single(c => c != null).isPathfinding);
    }

    [Fact]
    public void J8_LivesHazardMessagesAndHintsWithIcons()
    {
        // Level 3 is unlocked directly instead of through PlayLevel, because PlayLevel would press
        // Space before the hint panel can be checked as hidden.
        PlayerPrefs.SetInt(_game.MaxLevelKey, 3);
        Do("click Play", "click Play", "click Character1", "click Level3");
        _hazardMessageSystem messages = FarmScene.gameLogic.GetComponent<_hazardMessageSystem>();
        Assert.False(messages.uiHelpObject.activeSelf);
        Do("press Space");
        Assert.Contains("Hint: Open the gate", Screen());
        Assert.Equal("padlock", messages.iconRawImage.texture.name);

        // Stepping back costs a life: the third life icon hides and the cowpat message shows. The
        // hazard panel is still up after three seconds and gone after four.
        Do("hold S 1");
        _hud hud = _hud.Instance;
        Assert.Equal(2, hud.currentLife);
        Assert.False(hud.lives[2].activeSelf);
        Assert.True(hud.lives[1].activeSelf);
        Assert.Contains("Hazard: Ouch! Cowpat slip.", Screen());
        Do("wait 3");
        Assert.True(messages.uiHazardObject.activeSelf);
        Do("wait 1");
        Assert.False(messages.uiHazardObject.activeSelf);

        Do("click ClearHint");
        Assert.DoesNotContain("Hint: ", Screen());
    }

    [Fact]
    public void J9_CheckpointsHazardsNestsAndSheepAddPointsWithASparkleKeptBetweenRuns()
    {
        // Checks that the points label shows the running total and that the sparkle effect is
        // active at the given z, within 0.01.
        void Sparkled(int points, float z)
        {
            Assert.Equal(points.ToString(), Points.textObject.GetComponent<Text>().text);
            Assert.True(Points.pointsFX.activeSelf);
            Assert.Equal(z, Points.pointsFX.transform.position.z, 0.01f);
        }
        PlayLevel(1);
        Do("hold W 2.2");
        Sparkled(100, 6);
        Do("hold W 3.8");
        Sparkled(300, 17);
        Do("hold W 1.5");
        Assert.Equal(S.levelComplete, Current);

        // The 300 points survive the restart and show on the start screen; levels 4 and 9 each add
        // 100, reaching 400 and then 500.
        NextRun();
        Assert.Contains("  Points: 300", Screen());
        PlayLevel(4);
        Do("hold W 1.3");
        Sparkled(400, 4);
        Do("press Escape", "press Escape", "press Escape");
        PlayLevel(9);
        Do("hold W 2");
        Sparkled(500, 10);
    }

    [Fact]
    public void J10_SignInShowsButtonsAndFinishingALevelReportsItsAchievementAndScore()
    {
        // The leaderboard and achievement buttons are already active on the start screen, before
        // any level is played.
        SocialHandler social = FarmScene.gameLogic.GetComponent<SocialHandler>();
        Assert.True(social.LeaderboardButton.gameObject.activeSelf);
        Assert.True(social.AchievementsButton.gameObject.activeSelf);
        PlayLevel(3);
        // Finishing level 3 and going back to the start screen lets the Achievements and
        // Leaderboard clicks log one reported achievement at 100% and the best score.
        Do("hold W 9.5", "press Space", "press Space", "press Escape", "press Escape", "press Escape");
        Do("click Achievements", "click Leaderboard");
        Assert.Contains("Achievements: 1 reported", log);
        Assert.Contains("Achievement achievement.level3: 100%", log);
        Assert.Contains("Leaderboard leaderboard.points: best score " + Points.currentPoints, log);
    }

    [Fact]
    public void J11_HighestLevelReachedIsReadBackNextRunAndTheDesignerSettingOverridesIt()
    {
        // Finishing level 1 saves level 2 as reached, so on the next run level 2's button is
        // available and level 3's is not.
        Do("click Play", "click Play", "click Character1", "click Level1", "press Space", "hold W 7.2");
        NextRun();
        Do("click Play", "click Play", "click Character1");
        Assert.Same(FarmScene.menu.LevelAvailable, LevelButton(2).Image.material);
        Assert.Same(FarmScene.menu.LevelUnavailable, LevelButton(3).Image.material);

        // The value set here takes effect in the scene that NextRun builds, unlocking levels up to
        // 5; the finally block puts it back to 0 even if the build throws, so it cannot carry into
        // later tests.
        FarmScene.UnlockToThisLevel = 5;
        try
        {
            NextRun();
        }
        finally
        {
            FarmScene.UnlockToThisLevel = 0;
        }
        Do("click Play", "click Play", "click Character1");
        Assert.Same(FarmScene.menu.LevelAvailable, LevelButton(5).Image.material);
        Assert.Same(FarmScene.menu.LevelUnavailable, LevelButton(6).Image.material);
    }

    [Fact]
    public void Death_LastLifeLossFailsOnceAndLaterHitsChangeNothing()
    {
        PlayLevel(1);
        _hud hud = _hud.Instance;
        // Three life losses leave hasDied false, and the fourth sets it.
        for (int i = 0; i < 3; i++)
            hud.LostALife();
        Assert.False(hud.hasDied);
        hud.LostALife();
        Assert.True(hud.hasDied);
        Do("wait 3.1");
        // Calling LostAllLives and ReadyToRestartLevel again after the fail screen must still log
        // the level failure only once.
        hud.LostAllLives();
        FarmScene.game.ReadyToRestartLevel();
        Assert.Single(log, line => line.EndsWith("Level 1 / Level failed"));

        // After the level is begun again, further LostAllLives and LostALife calls leave
        // currentLife at 3.
        Do("press Space", "press Space", "wait 3.5");
        Assert.Equal(S.HUD, Current);
        hud.LostAllLives();
        hud.LostALife();
        Assert.Equal(3, hud.currentLife);
    }

    [Fact]
    public void Points_RestartRemovesOnlyTheCurrentLevelsPoints()
    {
        PlayLevel(1);
        // Level 1 banks 300 points and level 2 adds more; Restart removes only level 2's share.
        Do("hold W 7.2", "press Space", "press Space", "hold W 2");
        Assert.True(Points.currentPoints > 300);
        Do("click Pause", "click Restart");
        Assert.Equal(300, Points.currentPoints);
    }

    [Fact]
    public void Points_SaveCheckpointBanksThePointsEarnedUpToIt()
    {
        PlayLevel(3);
        // Points held after passing level 3's save checkpoint are kept by Restart, even after more
        // have been earned past it.
        Do("hold W 4.7");
        int banked = Points.currentPoints;
        Do("hold W 3.5", "click Pause", "click Restart");
        Assert.Equal(banked, Points.currentPoints);
    }

    [Fact]
    public void Unlock_FinishingAnEarlierLevelKeepsTheHigherSavedLevel()
    {
        // A saved highest level of 4 is not lowered to 2 by finishing level 1.
        PlayerPrefs.SetInt(_game.MaxLevelKey, 4);
        Do("click Play", "click Play", "click Character1", "click Level1", "press Space", "hold W 7.2");
        Assert.Equal(S.levelComplete, Current);
        Assert.Equal(4, PlayerPrefs.GetInt(_game.MaxLevelKey));
    }

    [Fact]
    public void Messages_OnlyHelpMessagesWaitForAScreenToClose()
    {
        PlayLevel(1);
        _hazardMessageSystem messages = FarmScene.gameLogic.GetComponent<_hazardMessageSystem>();
        // While paused, the help message waits and appears once Continue closes the pause screen,
        // but the hazard message does not appear afterwards.
        Do("click Pause");
        messages.DisplayHelpMessage("Pick up the hammer", _hazardMessageSystem.hintMessageIcon.hammer);
        messages.DisplayHazardMessage(_hazardMessageSystem.hazardMessageType.gorse);
        Assert.False(messages.uiHelpObject.activeSelf);
        Do("click Continue");
        Assert.Contains("Hint: Pick up the hammer", Screen());
        Assert.Equal("hammer", messages.iconRawImage.texture.name);
        Assert.False(messages.uiHazardObject.activeSelf);
    }
}
