/*
 * Drives the farm game through scripted steps and checks its sound and visual side: the songs that
 * play as the level, the quad's place and the mute toggle change, sound sources that play along
 * given paths, effects and decor during play, the Fix All and Sanity Check menu items, and the
 * splat pool. Steps go through Do as "hold", "press", "click", "wait" and "menu" commands. Probes
 * from Watch are made before the steps they observe, and their seen flag is read only after those
 * steps have run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AmbienceTests : FarmTest
{
    /// <summary>
    /// Gives the names of the _musicFX songs whose sources are playing at this moment, so an empty
    /// array means silence, as when the music is muted.
    /// </summary>
    static string[] Music()
    {
        return FarmScene.audio.GetComponent<_musicFX>().songs.Where(s => s.isPlaying).Select(s => s.name).ToArray();
    }

    [Fact]
    public void J26_MusicFollowsLevelBridgeMuteAndRestart()
    {
        PlayLevel(3);
        Assert.Equal(new[] { "HappyAlley" }, Music());
        Switch(10);
        Assert.Equal(new[] { "LifeOfRiley" }, Music());
        // Holding W for 5 s drives into a stretch with its own song, and 3 s more drives out of
        // it, so the song goes from RoboWestern back to LifeOfRiley.
        Do("hold W 5");
        Assert.Equal(new[] { "RoboWestern" }, Music());
        Do("hold W 3");
        Assert.Equal(new[] { "LifeOfRiley" }, Music());

        // MuteMusic toggles: the first click silences every song, and the second brings back the
        // song for where the quad now stands, not a fixed one.
        Do("click Pause", "click MuteMusic");
        Assert.Empty(Music());
        Do("click MuteMusic");
        Assert.Equal(new[] { "LifeOfRiley" }, Music());
        Do("click Continue", "hold S 2.5");
        Assert.Equal(new[] { "RoboWestern" }, Music());
        // Muting and then driving on for 2 s checks that a change of area does not start a song
        // while the music is muted.
        Do("click Pause", "click MuteMusic", "click Continue", "hold W 2");
        Assert.Empty(Music());

        // The first click here unmutes the music muted above; after the restart the quad is back
        // at the start, so LifeOfRiley plays again rather than RoboWestern.
        Do("click Pause", "click MuteMusic", "click Restart", "press Space");
        Assert.Equal(new[] { "LifeOfRiley" }, Music());

        // muted, the next level's song is the one that unmuting plays
        Do("click Pause", "click MuteMusic", "click Continue");
        Switch(5);
        Do("click Pause", "click MuteMusic");
        Assert.Equal(new[] { "RoboWestern" }, Music());
    }

    /// <summary>
    /// Each case plays its level, runs the path steps in order, and passes if an AudioSource with
    /// the given name played at some point along the way; params lets one case chain several steps.
    /// </summary>
    [Theory]
    [InlineData(1, "checkpoint", "hold W 2.2")]
    [InlineData(2, "QuadIdling", "hold W 3.5")]
    [InlineData(2, "cowpatSplat", "hold W 3.5", "hold W 1", "wait 0.3")]
    [InlineData(2, "quadCollision", "hold W 3.5", "hold W+A 0.6", "hold W 1")]
    [InlineData(2, "bodyThud", "hold S 1", "wait 1")]
    [InlineData(3, "waterSplash", "hold W 8.2", "hold A 1.3", "hold W 1")]
    [InlineData(4, "uhoh", "hold W 3", "click ClearHint", "hold W 3")]
    [InlineData(5, "highPressureHose", "hold W 2.8")]
    public void J27_SoundEffectsPlayFromTheirSources(int level, string source, params string[] path)
    {
        PlayLevel(level);
        // The probe exists before Do runs, so a short sound that starts and stops within the path
        // still counts.
        Probe heard = Watch(() => Object.FindObjectsOfType<AudioSource>().Any(a => a.name == source && a.isPlaying));
        Do(path);
        Assert.True(heard.seen);
    }

    /// <summary>
    /// True when the animal's Animator has any of the given activities set as a true bool; each
    /// item is looked up by its ToString, so the list need not hold strings.
    /// </summary>
    static bool Idling(Component animal, System.Collections.IEnumerable activities)
    {
        return activities.Cast<object>().Any(a => animal.GetComponent<Animator>().GetBool(a.ToString()));
    }

    [Fact]
    public void J28_EffectsAndDecorFollowThePlay()
    {
        // This runs before any level is played: AutoUnhide's first target is active already.
        Assert.True(Object.FindObjectsOfType<AutoUnhide>()[0].UnhideTargets[0].activeSelf);
        Light lightning = Object.FindObjectOfType<FX_Lightning>().GetComponent<Light>();
        // Both lightning probes watch the whole test, so a flash or thunder at any point before
        // the final checks counts.
        Probe flash = Watch(() => lightning.intensity > 2);
        Probe thunder = Watch(() => lightning.GetComponent<AudioSource>().isPlaying);
        _sheepAnimation sheep = FarmScene.game.levels[9].GetComponentsInChildren<_sheepAnimation>().First(s => s.name == "GrazingSheep");

        PlayLevel(1);
        Transform needle = Object.FindObjectOfType<_compass>().indicator;
        // The needle heading is kept so it can be compared after the W+D steer below.
        float heading = needle.eulerAngles.z;
        Do("hold W 4.5");
        Assert.False(Part("ShedFull").activeSelf);
        Assert.True(Part("ShedCutaway").activeSelf);
        Transform sparkle = FarmScene.gameLogic.GetComponent<_points>().pointsFX.transform;
        // The points sparkle must face the camera to within 1 degree.
        Assert.True(Vector3.Angle(sparkle.forward, Camera.main.transform.position - sparkle.position) < 1);

        Do("click Pause", "wait 1");
        AnimationState bounce = Object.FindObjectOfType<AnimationExtras>().GetComponent<Animation>().Cast<AnimationState>().First();
        Assert.InRange(bounce.time, 0.9f, 1.1f);
        Do("click Continue", "hold W 5");
        Assert.True(Part("ShedFull").activeSelf);
        Transform radial = Object.FindObjectOfType<_radialEffect>().transform;
        Quaternion turned = radial.rotation;
        Do("wait 0.5");
        Assert.NotEqual(turned, radial.rotation);

        Do("press Space", "press Space", "hold W 1");   // on to level 2, up to its helmet
        Transform ring = FarmScene.quad.GetComponent<_atv>().AvailableEffect.transform;
        float spin = ring.eulerAngles.y;
        Do("wait 0.5");
        // Half a second of turning must add 45 degrees, that is 90 degrees per second. Adding 360
        // before % 360 keeps a wrapped angle right: from 340 to 25 the result is (25 - 340 + 360)
        // % 360 = 45. The precision of 1 compares the values rounded to one decimal place.
        Assert.Equal(45, (ring.eulerAngles.y - spin + 360) % 360, 1);
        Do("hold W 2.5", "hold W+D 0.5", "hold W 0.5", "wait 1");
        Transform stunned = Object.FindObjectsOfType<ParticleSystem>().First(p => p.name == "stunnedEffect(Clone)").transform;
        // The stunned effect is a spawned clone that must sit exactly at the quad's position.
        Assert.Equal(FarmScene.quad.transform.position, stunned.position);
        // The precision of 0 rounds both headings to whole degrees, so the needle must have turned
        // by about a degree or more.
        Assert.NotEqual(heading, needle.eulerAngles.z, 0);

        Do("wait 10");
        Assert.True(flash.seen);
        Assert.True(thunder.seen);
        _cowAnimation cow = Part("CowD").GetComponent<_cowAnimation>();
        Assert.True(Idling(cow, cow.data));
        Assert.True(Idling(sheep, sheep.data));
    }

    [Fact]
    public void J29_FixAllRenewsEveryCowAndSanityCheckReportsUnlistedHazards()
    {
        // the cows as the levels list them; the menu item lays the scene anew, so they are told apart by pose
        GameObject[] Cows() => FarmScene.game.levels.SelectMany(l => l.hazards).Where(h => h.CompareTag("cow")).ToArray();
        // Tuples compare field by field, so a cow can be matched by parent name, world pose and
        // waypoint list even after the menu item has renamed it.
        object Pose(GameObject cow) => (cow.transform.parent.name, cow.transform.position, cow.transform.rotation,
            string.Join(" ", cow.GetComponent<_aiCowMoving>().waypoints.Select(w => w.name + w.position)));
        // The old names become dictionary keys, so ToDictionary throws if two listed cows share a
        // name.
        var was = Cows().ToDictionary(c => c.name, Pose);

        Do("menu Tools Fix All");
        _level[] levels = FarmScene.game.levels;
        GameObject[] renewed = Cows();
        // Single throws unless exactly one renewed cow has the recorded pose, so two cows with the
        // same pose would fail the test.
        GameObject Now(string name) => renewed.Single(c => Pose(c).Equals(was[name]));
        Assert.Equal(was.Count, renewed.Length);
        Assert.All(was.Keys, name => Assert.Equal("Cow", Now(name).name));
        // Passing true also collects the _cow components on inactive objects, so no leftover old
        // cow may remain anywhere under the levels.
        Assert.Equal(renewed.ToHashSet(), levels.SelectMany(l => l.GetComponentsInChildren<_cow>(true)).Select(c => c.gameObject).ToHashSet());
        // Level index 8 keeps its references: the paddock manager must point at the new CowE and
        // CowF, the hay feeder at CowF, and the invisible wall at CowF's collider.
        Assert.Equal(new[] { Now("CowE"), Now("CowF") }, levels[8].GetComponentsInChildren<_paddockCowsManager>(true)[0].cows);
        Assert.Equal(new[] { Now("CowF") }, levels[8].GetComponentsInChildren<_feedOutHay>(true)[0].cows);
        Assert.Equal(Now("CowF").GetComponent<Collider>(), levels[8].GetComponentsInChildren<_invisibleWall>(true)[0].objectsToIgnore[0]);
        PlayLevel(3);
        // Playing level 3 through to its level-complete screen shows that the renewed cows still
        // behave in play.
        Do("hold W 6", "wait 4", "hold W 8");
        Assert.Equal(_menuSystem.menuScreen.levelComplete, FarmScene.menu.current);

        Do("menu Level1 Sanity Check");
        Assert.DoesNotContain("Hazard isn't assigned", log);
        levels = FarmScene.game.levels;
        // Cowpat1 is taken out of level index 5's hazards and Gorse out of level index 7's; the
        // later Assert.Single expects exactly one entry equal to the message in the log.
        levels[5].hazards = levels[5].hazards.Where(h => h.name != "Cowpat1").ToArray();
        levels[7].hazards = levels[7].hazards.Where(h => h.name != "Gorse").ToArray();
        levels[1].SanityCheck();
        Assert.Single(log, "Hazard isn't assigned");
    }

    [Fact]
    public void SplatsAreDrawnFromThePoolAndTakenBackOnceFaded()
    {
        PlayLevel(1);
        _splatManager manager = FarmScene.gameLogic.GetComponent<_splatManager>();
        // The loop runs one time more than the pool size: with 4 pooled splats, i goes from 0 to
        // 4, which makes 5 calls.
        for (int i = 0; i <= manager.cowpats.Length; i++)
            manager.PlaySplat();
        Do("wait 2");
        // After 2 s every pooled splat is still showing, and 1.5 s later every one has been hidden
        // again.
        Assert.All(manager.cowpats, s => Assert.True(s.activeSelf));
        Do("wait 1.5");
        Assert.All(manager.cowpats, s => Assert.False(s.activeSelf));

        manager.PlaySplat();
        GameObject splat = Assert.Single(manager.cowpats, s => s.activeSelf);
        // A splat reused from the pool must start fully opaque again, not at the faded alpha it
        // ended with.
        Assert.True(splat.GetComponent<UnityEngine.UI.RawImage>().color.a >= 1);
    }
}
