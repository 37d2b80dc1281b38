/*
 * Exercises the farm hazards: item hazards that the right item fixes and that otherwise cost a
 * life, cowpats, the electric fence, cows that walk off or kick, the bull, the delivery van, idle
 * animation order and the player getting up after a fall. FarmTest holds helpers that read the
 * hazard message panel, find objects of the current level by name even when hidden, look for
 * particle effect clones and sound sources, and switch levels through the pause menu. Watch adds a
 * Probe whose LateUpdate checks a condition every frame, so a sound that starts and stops during a
 * long hold is still caught.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// Helpers shared by HazardTests and AmbienceTests.
public abstract class FarmTest : GameTest
{
    /// <summary>
    /// Returns the hazard text only while the hazard panel is active, and an empty string
    /// otherwise, so a case can expect "" when no message shows.
    /// </summary>
    protected static string HazardText()
    {
        _hazardMessageSystem messages = FarmScene.gameLogic.GetComponent<_hazardMessageSystem>();
        return messages.uiHazardObject.activeSelf ? messages.textHazardObject.GetComponent<Text>().text : "";
    }

    // An object of the level being played, shown or hidden.
    protected static GameObject Part(string name)
    {
        // Searches every transform under the current level, inactive ones included, and throws if
        // none has the name.
        return _level.Current.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    protected static Vector3 At(string name) => Part(name).transform.position;

    protected static bool Effect(_particleEffects.particleType type)
    {
        // Effects are matched by the name Unity gives a clone, the enum name followed by
        // "Effect(Clone)"; FindObjectsOfType returns only active objects.
        return UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Any(p => p.name == type + "Effect(Clone)");
    }

    protected static AudioSource Sfx(_soundfx.soundFXType type) => FarmScene.audio.GetComponent<_soundfx>().audioClips[(int)type];

    // True once the condition has held on any frame from now on.
    protected static Probe Watch(Func<bool> condition)
    {
        Probe probe = new GameObject("Probe").AddComponent<Probe>();
        probe.condition = condition;
        return probe;
    }

    /// <summary>
    /// Leaves the level through pause, quit and main menu so that PlayLevel's menu clicks start
    /// from the main menu.
    /// </summary>
    protected static void Switch(int level)
    {
        Do("click Pause", "click Quit", "click MainMenu");
        PlayLevel(level);
    }

    public class Probe : MonoBehaviour
    {
        public Func<bool> condition;
        public bool seen;

        void LateUpdate()
        {
            // The OR keeps seen true once the condition has held on any frame, even if it turns
            // false later.
            seen |= condition();
        }
    }
}

public class HazardTests : FarmTest
{
    [Theory]
    [InlineData(1, "Ouch! Pothole trip.", _soundfx.soundFXType.spadeDig, "hold W 6.6", 300, new string[0], new[] { "Pothole" })]
    [InlineData(7, "Ouch! Gorse.", _soundfx.soundFXType.spadeDig, "hold W 5.3", 200, new[] { "GorseDead" }, new[] { "GorseLive" })]
    [InlineData(10, "", _soundfx.soundFXType.hammering, "hold W 7", 400, new[] { "FenceFixed", "RailingsFixed" }, new[] { "FenceBroken", "RailingsBroken" })]
    public void J19_ItemHazardFixedWithItsItemElseCostsALife(int level, string message, _soundfx.soundFXType sound, string walk, int points, string[] shown, string[] hidden)
    {
        // Each case first steps back for one second, which costs a life with the given message. It
        // then waits out the message and walks on with the item, expecting the item's sound, the
        // level's points total, the current checkpoint shown, the repaired objects shown, the
        // broken ones hidden and no further life lost.
        PlayLevel(level);
        Do("hold S 1");
        Assert.Equal(2, Lives);
        Assert.Equal(message, HazardText());

        Do("wait 3");
        // The probe is created before the walk, so the sound is caught whenever it plays during
        // it.
        Probe heard = Watch(() => Sfx(sound).isPlaying);
        Do(walk);
        Assert.True(heard.seen);
        Assert.Equal(points, FarmScene.gameLogic.GetComponent<_points>().pointsEarntInLevel);
        Assert.True(_checkpoint.Current.gameObject.activeSelf);
        Assert.All(shown, n => Assert.True(Part(n).activeSelf));
        Assert.All(hidden, n => Assert.False(Part(n).activeSelf));
        Assert.Equal(2, Lives);
    }

    [Fact]
    public void J20_CowpatsSplashTheQuadTripThePlayerAndHoseOff()
    {
        PlayLevel(2);
        GameObject[] splats = FarmScene.gameLogic.GetComponent<_splatManager>().cowpats;
        // Riding over the cowpat activates exactly one splat object; the cowpat stays and no life
        // is lost.
        Do("hold W 3.5", "hold W 1", "wait 0.3");
        Assert.Single(splats, s => s.activeSelf);
        Assert.True(Part("Cowpat").activeSelf);
        Assert.Equal(3, Lives);

        // On foot, walking back into the cowpat costs a life and plays the slip effect.
        Do("wait 1", "hold S 2.8");
        Assert.Equal(2, Lives);
        Assert.Equal("Ouch! Cowpat slip.", HazardText());
        Assert.True(Effect(_particleEffects.particleType.cowpatSlip));

        Switch(5);
        // On level 5, Cowpat1 is hidden once reached, and after the next walk the player is still
        // short of z 13.5 with Cowpat2 hidden and the current checkpoint shown.
        Do("hold W 2.8", "wait 1");
        Assert.False(Part("Cowpat1").activeSelf);
        Do("hold W 1.8");
        Assert.True(_level.player.transform.position.z < 13.5f);
        Assert.False(Part("Cowpat2").activeSelf);
        Assert.True(_checkpoint.Current.gameObject.activeSelf);
    }

    [Fact]
    public void J21_ElectricFenceShocksUntilItsHandleSwitchesItOff()
    {
        PlayLevel(6);
        // Passing the fence's handle switches the fence off, so the player gets beyond z 15
        // without losing a life.
        Do("hold W 5.5");
        Assert.False(Part("ElectricFence").activeSelf);
        Assert.True(_level.player.transform.position.z > 15);
        Assert.Equal(3, Lives);

        Do("hold S 6.5");
        Assert.Equal(2, Lives);
        Assert.Equal("Ouch! Electric fence.", HazardText());
        Assert.True(_level.player.transform.position.z < -4);
        Assert.True(Effect(_particleEffects.particleType.shocked));
    }

    /// <summary>
    /// Level 3's cow, approached from its safe side, costs no life, shows no message and walks off
    /// to within 2 units of (307, 0, 21). Level 2's cow kicks from its danger side, with one
    /// message for the player on foot and another on the quad, and ends near (200, 0, -5). The
    /// params path comes last so each case can have its own number of steps.
    /// </summary>
    [Theory]
    [InlineData(3, "CowC", 3, "", 307, 21, "hold W 5.5")]
    [InlineData(2, "CowD", 2, "Ouch! Cow kick player.", 200, -5, "hold S 1")]
    [InlineData(2, "CowD", 2, "Ouch! Cow kick quad.", 200, -5, "hold W 3", "hold S 3", "wait 0.5")]
    public void J22_CowWalksOffFromTheSafeSideAndKicksFromTheDangerSide(int level, string cow, int lives, string message, float x, float z, params string[] path)
    {
        PlayLevel(level);
        Do(path);
        Assert.Equal(lives, Lives);
        Assert.Equal(message, HazardText());
        Assert.True(_checkpoint.Current.gameObject.activeSelf);
        Do("wait 8");
        Assert.True(Vector3.Distance(new Vector3(x, 0, z), At(cow)) < 2);
    }

    [Fact]
    public void J23_BullChargesIntoItsFieldAndIsResetWithTheLevel()
    {
        PlayLevel(7);
        Transform bull = Part("Bull").transform;
        Vector3 start = bull.position;
        // The bull charges once the player enters its field: it moves more than 2 units from its
        // start, and one hit leaves no lives.
        Do("hold W 4", "hold D 1.3", "hold W 1.5", "wait 1.5");
        Assert.True(Vector3.Distance(start, bull.position) > 2);
        Assert.Equal(0, Lives);
        Assert.Equal("Ouch! Bull.", HazardText());

        Do("wait 3", "press Space");
        // Space on the fail screen restarts the level, which must put the bull back at its exact
        // start position with identity rotation.
        Assert.Equal(start, bull.position);
        Assert.Equal(Quaternion.identity, bull.rotation);
    }

    [Fact]
    public void J24_DeliveryVanLoopsItsRouteAndRunsThePlayerDown()
    {
        // numbered from 10, so the loop goes back to the first waypoint's ID, not to 0
        foreach (_waypointID stop in FarmScene.game.levels[8].GetComponentsInChildren<_waypointID>(true).Where(w => w.name.StartsWith("VanStop")))
            stop.ID += 10;
        PlayLevel(8);
        _aiMoving van = UnityEngine.Object.FindObjectOfType<_deliveryVanHit>().GetComponent<_aiMoving>();
        // the waypoint sought and the van's heading to the nearest quarter turn
        (int, double) Leg() => (van.currentWaypoint, Math.Round(van.transform.eulerAngles.y / 90) % 4 * 90);
        // Polls every half second for eight seconds and records a leg only when the waypoint
        // sought changes. For example, a yaw of 268 gives Math.Round(2.98) = 3 and 3 % 4 * 90 =
        // 270, while 358 rounds to 4 and wraps to 0.
        var sought = new System.Collections.Generic.List<(int, double)> { Leg() };
        for (int i = 0; i < 16; i++)
        {
            Do("wait 0.5");
            if (van.currentWaypoint != sought[sought.Count - 1].Item1)
                sought.Add(Leg());
        }
        // The four renumbered stops are sought as 11, 12, 13 and 10 with headings of 90, 180, 270
        // and 0 degrees, and then 11 again.
        Assert.Equal(new[] { (11, 90.0), (12, 180.0), (13, 270.0), (10, 0.0), (11, 90.0) }, sought);

        // Stepping back into the van's path takes every life in one hit.
        Do("hold S 1", "wait 0.5");
        Assert.Equal(0, Lives);
        Assert.Equal("Ouch! Delivery van hit.", HazardText());
    }

    /// <summary>
    /// Most of these hazards cost one life, while the water crashes on levels 3 and 9 take all
    /// three.
    /// </summary>
    [Theory]
    [InlineData(4, "Ouch! Pipe burn.", 2, "hold S 1")]
    [InlineData(5, "Ouch! Hose trip.", 2, "hold S 1")]
    [InlineData(6, "Ouch! Chemicals.", 2, "hold D 0.5", "hold W 0.5", "hold A 0.5", "hold W 3")]
    [InlineData(3, "Ouch! Water crash.", 0, "hold W 8.2", "hold A 1.3", "hold W 1")]
    [InlineData(9, "Ouch! Water crash.", 0, "hold W 1.5", "hold W+A 1", "hold W 0.5")]
    public void J25_OtherHazardsCostLivesWithTheirMessage(int level, string message, int lives, params string[] path)
    {
        PlayLevel(level);
        Do(path);
        Assert.Equal(lives, Lives);
        Assert.Equal(message, HazardText());
    }

    [Fact]
    public void IdleAnimationsPlayEveryActivityOncePerRound()
    {
        // Size calls to Next must give Size distinct activities, and repeating this for three
        // rounds checks that each round plays every activity once.
        _cowAnimation cow = FarmScene.game.levels[2].GetComponentsInChildren<_cowAnimation>(true)[0];
        _sheepAnimation sheep = UnityEngine.Object.FindObjectOfType<_sheepAnimation>();
        for (int round = 0; round < 3; round++)
        {
            Assert.Equal(cow.Size, Enumerable.Range(0, cow.Size).Select(i => cow.Next()).Distinct().Count());
            Assert.Equal(sheep.Size, Enumerable.Range(0, sheep.Size).Select(i => sheep.Next()).Distinct().Count());
        }
    }

    [Fact]
    public void CowKickBlocksItsSafeSideUntilItEndsThenCoolsDown()
    {
        PlayLevel(2);
        _cow cow = Part("CowD").GetComponent<_cow>();
        // A danger-zone touch costs a life, and a safe-zone touch during the kick does not start
        // pathfinding.
        cow.DangerZoneCollision();
        cow.SafeZoneCollision();
        Do("wait 1");
        Assert.False(cow.isPathfinding);
        Assert.Equal(2, Lives);

        Animator kick = cow.GetComponent<Animator>();
        // A second danger touch straight away leaves the animator at speed 1; one 2.5 seconds
        // later raises it to 5 and costs another life within a second.
        cow.DangerZoneCollision();
        Assert.Equal(1, kick.speed);
        Do("wait 2.5");
        cow.DangerZoneCollision();
        Assert.Equal(5, kick.speed);
        Do("wait 1");
        Assert.Equal(1, Lives);

        // Once the kicks are over, a safe-zone touch starts the cow pathfinding.
        cow.SafeZoneCollision();
        Assert.True(cow.isPathfinding);
    }

    [Fact]
    public void HazardStillHurtsOnceTheFiniteItemIsUsedUp()
    {
        PlayLevel(1);
        // Walking 6.6 seconds fixes the pothole with the spade and uses it up; walking back 7.3
        // seconds reaches the pothole behind, which costs a life although the spade is still the
        // current item.
        Do("hold W 6.6", "hold S 7.3");
        Assert.Equal(_game.ItemType.Spade, FarmScene.gameLogic.GetComponent<_inventory>().currentItem);
        Assert.Equal(2, Lives);
        Assert.Equal("Ouch! Pothole trip.", HazardText());
        Assert.True(Part("PotholeBehind").activeSelf);
    }

    [Fact]
    public void BullLeftBehindSlowsAndStopsFollowing()
    {
        PlayLevel(7);
        NavMeshAgent bull = Part("Bull").GetComponent<NavMeshAgent>();
        Do("hold W 4", "hold D 1.3", "hold W 1.5");
        // An agent speed of 5 marks the charge; after the player backs away for 1.5 seconds and
        // waits 3, the speed drops to 2.5 and the bull stays more than 2 units from the player.
        Assert.Equal(5f, bull.speed);
        Do("hold S 1.5", "wait 3");
        Assert.Equal(2.5f, bull.speed);
        Assert.True(Vector3.Distance(bull.transform.position, _level.player.transform.position) > 2);
    }

    [Fact]
    public void BullRestartedMidChargeIsCalmAndTakesNoLives()
    {
        PlayLevel(7);
        Vector3 start = At("Bull");
        Do("hold W 4", "hold D 1.3", "hold W 1.5");
        Vector3 inField = _level.player.transform.position;
        // Restarting during the charge, then waiting and pressing Space to begin again, must leave
        // three lives and the bull at its start.
        Do("click Pause", "click Restart", "wait 1", "press Space", "wait 2");
        Assert.Equal(3, Lives);
        Assert.Equal(start, At("Bull"));

        // the restart ended the charge's cool-down too: stepping back into the field brings a new charge
        _level.player.transform.position = inField;
        Do("wait 0.2");
        Assert.Equal(5f, Part("Bull").GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void BullReachingTheQuadThrowsItsRiderOff()
    {
        PlayLevel(7);
        _atv quad = FarmScene.quad.GetComponent<_atv>();
        // With the quad on and placed 3 units lower on x and 2 lower on z than the bull field, the
        // bull reaches it within two seconds: the rider loses the quad as parent, every life is
        // gone, and vehicle sound 1 stops.
        quad.TurnOn();
        quad.transform.position = At("BullField") + new Vector3(-3, 0, -2);
        Do("wait 2");
        Assert.Null(quad.rider.transform.parent);
        Assert.Equal(0, Lives);
        Assert.Equal("Ouch! Bull.", HazardText());
        Assert.False(quad.GetComponent<_vehicleSounds>().vehicleSounds[1].isPlaying);
    }

    [Fact]
    public void VanSeeksOnlyItsNextWaypointThenLoops()
    {
        PlayLevel(8);
        _aiMoving van = UnityEngine.Object.FindObjectOfType<_deliveryVanHit>().GetComponent<_aiMoving>();
        Collider[] stop = van.waypoints.Select(w => w.GetComponent<Collider>()).ToArray();
        // Triggers on any stop other than the one sought are ignored, so this sequence ends with
        // the van seeking 3. Reaching 3 then loops back to 0 and sets the agent's destination to
        // stop 0.
        foreach (int hit in new[] { 3, 1, 1, 0, 2 })
            van.OnTriggerEnter(stop[hit]);
        Assert.Equal(3, van.currentWaypoint);
        van.OnTriggerEnter(stop[3]);
        Assert.Equal(0, van.currentWaypoint);
        Assert.Equal(stop[0].transform.position, van.GetComponent<NavMeshAgent>().destination);
    }

    [Theory]
    [InlineData(5, 3f)]
    [InlineData(3, 2f)]
    public void PlayerGetsUpAfterAKnockDownOrASlip(int level, float down)
    {
        PlayLevel(level);
        Transform player = _level.player.transform;
        // With down = 3 on level 5, one second of backing plus a 2-second wait ends about three
        // seconds after the fall. A 0.3-second hold then moves the player less than 0.3 units, and
        // after another half second the same hold moves it more than 0.6.
        Do("hold S 1", "wait " + (down - 1));
        float z = player.position.z;
        Do("hold W 0.3");
        Assert.True(player.position.z - z < 0.3f);
        Do("wait 0.5");
        z = player.position.z;
        Do("hold W 0.3");
        Assert.True(player.position.z - z > 0.6f);
    }
}
