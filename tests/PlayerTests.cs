/*
 * Xunit tests that drive the farm game through the GameTest base class. Each test starts a level
 * with PlayLevel and feeds input either as raw key events and timed runs on Host or as script
 * steps through Do. It then asserts on player, quad, tractor, camera and menu state reached
 * through FarmScene. Some tests write component fields directly between steps to force a case that
 * input alone would not reach.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    static readonly Vector3 Behind = new Vector3(0, 3, -7);   // the camera's place from a target heading +z
    /// <summary>
    /// Expression-bodied, so GetComponent runs again on every access instead of caching the
    /// component.
    /// </summary>
    static _atv atv => FarmScene.quad.GetComponent<_atv>();
    static _cameraMovement cam => FarmScene.mainCamera.GetComponent<_cameraMovement>();

    /// <summary>
    /// Only presses the key. It stays down until a later KeyUp, as J12 does before turning, so the
    /// caller owns the release.
    /// </summary>
    static void Hold(KeyCode key, float seconds)
    {
        Host.KeyDown(key);
        Host.Run(seconds);
    }

    /// <summary>
    /// Signed distance of what along the forward axis of of: positive is in front, negative behind.
    /// A camera at the Behind offset from a quad heading +z gives (0,3,-7)·(0,0,1) = -7.
    /// </summary>
    static float Ahead(GameObject of, GameObject what)
    {
        return Vector3.Dot(what.transform.position - of.transform.position, of.transform.forward);
    }

    /// <summary>
    /// Vectors within 0.1 units of each other pass; the failure message shows both.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.1f, expected + " expected, not " + actual);
    }

    [Fact]
    public void J12_KeysWalkAndTurnThePlayerUpTheStepAndThroughTheWallMadeToIgnoreHim()
    {
        PlayLevel(1);
        GameObject player = FarmScene.characters[0];
        Hold(KeyCode.UpArrow, 3.2f);
        Assert.True(player.GetComponent<Animator>().GetBool("isWalking"));
        // After 3.2 s the player must be between z 9 and 10, and y must match 0.3 to two decimal
        // places.
        Assert.InRange(player.transform.position.z, 9, 10);
        Assert.Equal(0.3f, player.transform.position.y, 2);
        Host.KeyUp(KeyCode.UpArrow);
        Do("hold D 1");
        Assert.False(player.GetComponent<Animator>().GetBool("isWalking"));
        // A precision of 0 rounds to whole degrees, so a yaw between 69.5 and 70.5 passes after
        // holding D for one second.
        Assert.Equal(70, player.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void J13_QuadIsMountedWithTheHelmetDrivenWithLampDustAndCameraThenDismounted()
    {
        PlayLevel(2);
        GameObject player = FarmScene.characters[0];
        _checkpoint ride = FarmScene.game.levels[2].Checkpoints[1].Checkpoint;
        // Checks state before mounting: the helmet is on, the available effect shows, there is no
        // dust yet, and the ride checkpoint is already hidden.
        Do("hold W 2");
        Assert.True(atv.hasHelmetOn);
        Assert.True(atv.AvailableEffect.activeSelf);
        Assert.False(atv.DustEffect[0].enableEmission);
        Assert.False(ride.gameObject.activeSelf);

        Hold(KeyCode.W, 2);
        Assert.True(atv.RiderIsOnQuad);
        Assert.False(player.activeSelf);
        Assert.True(atv.riderPrefabs[0].activeSelf);
        Assert.True(atv.riderPrefabs[0].GetComponent<_playerAccessories>().helmet.activeSelf);
        Assert.Contains("Hint: Park the quad here", Screen());
        Assert.False(atv.AvailableEffect.activeSelf);
        Assert.True(atv.Headlamp.activeSelf);
        Assert.True(atv.DustEffect[0].enableEmission);
        Assert.Same(cam.atvTarget, cam.target);
        // The camera must trail the quad by more than 4 units along its heading while driving
        // forward.
        Assert.True(Ahead(FarmScene.quad, FarmScene.mainCamera) < -4);

        Do("hold W+D 0.4", "hold W 0.5");
        Assert.Contains("Hazard: Ouch! Pothole hit.", Screen());
        Vector3 jolted = FarmScene.quad.transform.position;
        Do("hold W 1.5");
        Assert.True(Vector3.Distance(jolted, FarmScene.quad.transform.position) > 7);
        // Reversing for 4 s must swing the camera to more than 4 units in front of the quad.
        Hold(KeyCode.S, 4);
        Host.KeyUp(KeyCode.S);
        Assert.True(Ahead(FarmScene.quad, FarmScene.mainCamera) > 4);

        Do("wait 2", "click Dismount");
        Assert.False(atv.RiderIsOnQuad);
        Assert.True(player.activeSelf);
        // The dismount spot is 3 units along world +z from the quad, not along the quad's own
        // forward.
        Near(FarmScene.quad.transform.position + new Vector3(0, 0, 3), player.transform.position);
        Assert.Same(cam.playerTarget, cam.target);
    }

    [Fact]
    public void J14_TractorIsEnteredAfterTheChecksDrivenFrozenAtItsCheckpointAndResetAfterTheLevel()
    {
        PlayLevel(4);
        GameObject tractor = FarmScene.tractor;
        Do("hold W 3", "click ClearHint");
        Assert.Contains("Hint: All clear: climb into the tractor", Screen());

        Do("hold W 1");
        Assert.True(tractor.GetComponent<_vehicleMovement>().isOn);
        Assert.False(FarmScene.characters[0].activeSelf);
        Assert.True(FarmScene.menu.menuObjects[(int)_menuSystem.menuScreen.tractorTouch].activeSelf);
        Assert.Same(cam.tractorTarget, cam.target);
        Assert.True(tractor.transform.position.z > 14.5f);

        Do("hold W 2");
        Assert.Equal(_menuSystem.menuScreen.levelComplete, FarmScene.menu.current);
        Assert.False(FarmScene.game.levels[4].Additional[1].GameObject.activeSelf);
        // Exact equality after a further second shows the tractor is held in place once the level
        // completes.
        float stopped = tractor.transform.position.z;
        Do("wait 1");
        Assert.Equal(stopped, tractor.transform.position.z);

        Do("press Space");
        Assert.False(tractor.GetComponent<_vehicleMovement>().isOn);
        Assert.True(FarmScene.characters[0].activeSelf);
        // After Space the tractor must be back at a fixed position and the player active again.
        Near(new Vector3(65, 5.74f, 25), tractor.transform.position);
    }

    [Fact]
    public void J15_CameraShowsTheMapEasesOntoThePlayerFollowsHimAndShowsTheGameCompleteView()
    {
        // Runs before PlayLevel, so it checks the camera's resting view of gameTarget at the
        // Behind offset.
        Near(cam.gameTarget.transform.position + Behind, FarmScene.mainCamera.transform.position);
        PlayLevel(10);
        // The expected view sits one unit above the player. Being more than 10 units away at first
        // and near it after one second shows the camera eases in rather than jumping.
        Vector3 view = FarmScene.characters[0].transform.position + Vector3.up + Behind;
        Assert.True(Vector3.Distance(view, FarmScene.mainCamera.transform.position) > 10);
        Do("wait 1");
        Near(view, FarmScene.mainCamera.transform.position);
        Do("hold W 3");
        Near(FarmScene.characters[0].transform.position + Vector3.up + Behind, FarmScene.mainCamera.transform.position);

        Do("hold W 6.5", "press Space");
        Assert.Equal(_menuSystem.menuScreen.gameComplete, FarmScene.menu.current);
        Do("wait 1");
        Near(cam.gameCompleteTarget.transform.position + Behind, FarmScene.mainCamera.transform.position);
        Do("click Continue");
        Near(cam.gameTarget.transform.position + Behind, FarmScene.mainCamera.transform.position);
    }

    [Fact]
    public void QuadReversalTurnsTheCameraByTheQuadsOwnVelocityNotTheWorlds()
    {
        PlayLevel(9);
        Do("hold W+D 1.5");
        // A yaw of 75 to 105 degrees points the quad's forward close to world +x, so its own axis
        // and world z differ in this test.
        Assert.InRange(FarmScene.quad.transform.eulerAngles.y, 75, 105);
        Assert.Equal(0, cam.reversalTween);
        Do("wait 2");
        Hold(KeyCode.S, 1 / 3f);
        // One third of a second on S moves the tween to 0.4–0.5; another 1.5 s brings it to
        // exactly 1.
        Assert.InRange(cam.reversalTween, 0.4f, 0.5f);
        Host.Run(1.5f);
        Assert.Equal(1, cam.reversalTween);
        Assert.True(Ahead(FarmScene.quad, FarmScene.mainCamera) > 4);
    }

    [Theory]
    [InlineData(true, false, 2)]
    [InlineData(false, true, 2)]
    [InlineData(false, false, 0)]
    public void QuadCrashAboveSpeed6CostsOneLifeWithAHelmetWornOrRequiredElseAll(bool required, bool worn, int lives)
    {
        PlayLevel(2);
        Do("hold W 3.5", "hold W+A 0.6");
        // Both fields are written after the approach but before the final hold, so the crash sees
        // them. A required or worn helmet leaves 2 lives; neither leaves 0.
        atv.mustHaveHelmet = required;
        atv.hasHelmetOn = worn;
        Do("hold W 1");
        Assert.Equal(lives, Lives);
    }

    [Fact]
    public void QuadTakesNoRiderWithoutTheHelmetTheLevelRequires()
    {
        PlayLevel(2);
        Do("hold D 0.6", "hold W 1", "hold A 0.6", "hold W 0.8", "hold A 0.6", "hold W 0.9", "hold D 0.6", "hold W 1.5");
        Assert.Equal(_game.ItemType.None, FarmScene.game.GetComponent<_inventory>().currentItem);
        // Matched to one decimal place: the player ends at z 7.7 without mounting.
        Assert.Equal(7.7f, FarmScene.characters[0].transform.position.z, 1);
        Assert.False(atv.RiderIsOnQuad);
    }

    [Theory]
    [InlineData(8, "hold A 1.3|hold W 1.3", "Heavy load")]
    [InlineData(9, "hold W 1.5|hold W+D 0.8|hold W 0.5", "Injured sheep")]
    [InlineData(9, "fall", "Quad crash")]
    [InlineData(9, "roll", "Quad rolled")]
    public void QuadLosesAllLivesToAHeavyLoadMountedHelmetlessASheepALongFallOrARollOver(int level, string keys, string message)
    {
        PlayLevel(level);
        // "fall" and "roll" are not scripts: they lift the quad 10 units or turn it upside down
        // about z. Any other value is split on '|' into separate Do steps.
        if (keys == "fall")
            FarmScene.quad.transform.position += new Vector3(0, 10, 0);
        else if (keys == "roll")
            FarmScene.quad.transform.eulerAngles = new Vector3(0, 0, 180);
        else
            Do(keys.Split('|'));
        Do("wait 2");
        Assert.True(FarmScene.game.GetComponent<_hud>().hasDied);
        Assert.Contains("Ouch! " + message + ".", Screen());
        Assert.True(atv.rider.transform.position.y > -0.1f);
    }

    [Theory]
    [InlineData(0, 25, 25, -1)]
    [InlineData(1, 25, 335, -1)]
    [InlineData(2, 335, 25, 1)]
    [InlineData(3, 335, 335, 1)]
    public void PotholeTiltsAndPushesTheQuadByTheWheelClosestToIt(int wheel, float tiltX, float tiltZ, int push)
    {
        PlayLevel(9);
        atv.speed = 5;
        // Speed is set first so the pothole acts on a moving quad. Euler angles report -25 as 335,
        // so wheel 0 gives x 25 and z 25 with a push toward -z.
        atv.HitPothole(atv.quadWheels[wheel].transform.position);
        Assert.Equal(tiltX, FarmScene.quad.transform.eulerAngles.x, 1);
        Assert.Equal(tiltZ, FarmScene.quad.transform.eulerAngles.z, 1);
        // The push is checked only after one frame has run.
        Host.Frame();
        Assert.Equal(push, System.Math.Sign(FarmScene.quad.GetComponent<Rigidbody>().velocity.z));
    }

    [Fact]
    public void VehicleSpeedsUpPastSixRollsToAStopAndIgnoresHeldKeysWhenDisabled()
    {
        PlayLevel(9);
        Rigidbody body = FarmScene.quad.GetComponent<Rigidbody>();
        Hold(KeyCode.W, 2);
        // Top speed is sampled after 2 s and must be unchanged to three decimals 0.5 s later,
        // which shows a capped speed above 6.
        float top = body.velocity.magnitude;
        Host.Run(0.5f);
        Assert.True(top > 6);
        Assert.Equal(top, body.velocity.magnitude, 3);
        Host.KeyUp(KeyCode.W);
        Host.Run(0.5f);
        // Half a second after release the speed must lie between 1 and top-1; after 1.5 s more it
        // must be 0.
        Assert.InRange(body.velocity.magnitude, 1, top - 1);
        Host.Run(1.5f);
        Assert.Equal(0, body.velocity.magnitude, 3);

        Hold(KeyCode.W, 0.5f);
        // Disabled is set while W is still held, and the body must stay still for the whole
        // second.
        FarmScene.quad.GetComponent<_vehicleMovement>().disabled = true;
        Host.Run(1);
        Host.KeyUp(KeyCode.W);
        Assert.Equal(0, body.velocity.magnitude, 3);
    }

    [Fact]
    public void TractorChecksAreClearedByARestartAndEnteringItUnfreezesIt()
    {
        PlayLevel(4);
        _tractor tractor = FarmScene.tractor.GetComponent<_tractor>();
        Do("hold W 3");
        Assert.True(tractor.playerCheckedBack && tractor.playerCheckedForNests);
        Do("click Pause", "click Restart");
        Assert.False(tractor.playerCheckedBack);
        Assert.False(tractor.playerCheckedForNests);

        // The tractor is frozen by hand after the restart. Entering it with Space and holding W
        // must still carry it past z 15.
        tractor.Freeze(true);
        Do("press Space", "hold W 5");
        Assert.True(FarmScene.tractor.transform.position.z > 15);
    }
}
