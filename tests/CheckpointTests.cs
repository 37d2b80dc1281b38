/*
 * Drives levels through console commands and checks how checkpoints behave: follow-on checkpoints,
 * hints, points and the objects they show or hide, item pickups, the padlocked gate, the save
 * checkpoint and restarting from it, how fixed hazards are counted, the quad dismount, lost sheep
 * and finite items. Each test starts a level with PlayLevel, moves the player by holding keys for
 * set times, then reads scene state through FarmScene and the screen text. Cp reaches a checkpoint
 * by level and index, so the assertions depend on the order of each level's Checkpoints list.
 */
using UnityEngine;
using Xunit;

public class CheckpointTests : GameTest
{
    /// <summary>
    /// Returns the checkpoint component at a position in a level's Checkpoints list; an index past
    /// the end of the list throws.
    /// </summary>
    static _checkpoint Cp(int level, int index)
    {
        return FarmScene.game.levels[level].Checkpoints[index].Checkpoint;
    }

    [Fact]
    public void J16_CheckpointsFollowOnWithHintAndPointsShowTheirObjectsAndWaitForHazards()
    {
        PlayLevel(1);
        _checkpoint first = Cp(1, 0), last = Cp(1, 2);
        // The true argument includes inactive children, so the arrow is found whether or not it is
        // shown; indexing [0] throws if the checkpoint has no arrow.
        GameObject arrow = first.GetComponentsInChildren<_arrow>(true)[0].gameObject;
        Assert.True(arrow.activeInHierarchy);
        Assert.False(first.EnableOnComplete[0].activeSelf);

        // Walking forward for 2.2 seconds reaches the first checkpoint, which must award 100
        // points, hide the arrow, show its EnableOnComplete objects and hide its DisableOnComplete
        // ones.
        Do("hold W 2.2");
        Assert.Contains("Hint: Pick up the spade", Screen());
        Assert.Equal(100, FarmScene.game.GetComponent<_points>().currentPoints);
        Assert.False(arrow.activeInHierarchy);
        Assert.True(first.EnableOnComplete[0].activeSelf);
        Assert.False(first.DisableOnComplete[0].activeSelf);

        Do("hold W 2.5");
        Assert.Contains("Hint: Fill the pothole, then walk on", Screen());
        // The last checkpoint stays inactive until the one before it is completed, which the next
        // 1.3 seconds of walking does.
        Assert.False(last.gameObject.activeSelf);
        Do("hold W 1.3");
        Assert.True(last.gameObject.activeSelf);
        Do("hold W 1.5");
        Assert.Equal(_menuSystem.menuScreen.levelComplete, FarmScene.menu.current);
    }

    [Fact]
    public void J17_PickedUpItemsFillTheInventoryGlovesAreWornAndTheItemIconShows()
    {
        PlayLevel(6);
        _inventory inventory = FarmScene.game.GetComponent<_inventory>();
        _playerAccessories wear = FarmScene.characters[0].GetComponent<_playerAccessories>();
        // The gloves pickup is the first additional checkpoint of level 6's first checkpoint and
        // starts out shown in green.
        GameObject gloves = Cp(6, 0).AdditionalCheckpoints[0];
        Assert.True(gloves.activeSelf);
        Assert.Equal(Color.green, gloves.GetComponent<Renderer>().material.color);

        // Picking up the gloves makes them the current item and swaps the player's bare hands for
        // the worn gloves.
        Do("hold W 1.2");
        Assert.Equal(_game.ItemType.Gloves, inventory.currentItem);
        Assert.True(wear.gloves.activeSelf);
        Assert.False(wear.hands.activeSelf);
        Assert.False(gloves.activeSelf);

        Do("hold W 2.3");
        Assert.Equal(_game.ItemType.Chemicals, inventory.currentItem);
        // The inventory icon is taken from itemImages by the displayedItem enum value, so that
        // enum's order must match the array's order.
        Assert.Same(inventory.itemImages[(int)_inventory.displayedItem.chemicals], inventory.inventoryImage.texture);
        Assert.Equal(3, Lives);

        Do("hold W 3");
        // Checkpoint 2 of level 6 must be a _returnChemicalsCheckpoint, or the cast throws.
        Assert.True(((_returnChemicalsCheckpoint)Cp(6, 2)).chemicals.activeSelf);
    }

    [Fact]
    public void J18_GateCheckpointsOpenAndCloseThePadlockedGateAndTheSavePointSaves()
    {
        PlayLevel(3);
        _level level = FarmScene.game.levels[3];
        _padlockedGate gate = (_padlockedGate)level.Gates[0].Gate;
        Assert.True(gate.padlock.activeSelf);

        // The extra second lets the gate finish its swing, because isOpen turns true only once the
        // gate reaches 90 degrees, checked within 1 degree.
        Do("hold W 1.5", "wait 1");
        Assert.True(gate.isOpen);
        Assert.Equal(90, gate.transform.eulerAngles.y, 1f);
        Assert.False(gate.padlock.activeSelf);

        Do("hold W 3");
        // Hitting the save checkpoint sets saveCheckpointHit, and its hint asks for the gate to be
        // closed after the cow has gone.
        Assert.True(level.saveCheckpointHit);
        Assert.Contains("Hint: Let the cow walk off, then close the gate", Screen());

        // Three more seconds of waiting let the gate swing back to 0 degrees and the padlock
        // return.
        Do("hold W 3", "wait 3");
        Assert.False(gate.isOpen);
        Assert.Equal(0, gate.transform.eulerAngles.y, 1f);
        Assert.True(gate.padlock.activeSelf);
    }

    [Fact]
    public void HazardFixedGoesToTheNextNonDeferringCheckpointElseCountsWhereFixedEvenBelowZero()
    {
        PlayLevel(10);
        _checkpoint deferring = Cp(10, 1), next = Cp(10, 2), last = Cp(10, 3);
        // After this walk, checkpoint 1 holds 0 hazards to fix and checkpoint 2 holds 1.
        Do("hold W 3.3");
        Assert.Equal(0, deferring.numHazardsToFix);
        Assert.Equal(1, next.numHazardsToFix);

        // With both later checkpoints deferring, HazardFixed on checkpoint 1 finds no target, so
        // it counts on itself and goes from 0 to -1 while checkpoint 2 stays at 1. The last
        // checkpoint likewise goes to -1, and a negative count still meets its requirements and
        // shows it.
        next.deferHazards = last.deferHazards = true;
        deferring.HazardFixed();
        Assert.Equal(-1, deferring.numHazardsToFix);
        Assert.Equal(1, next.numHazardsToFix);
        last.HazardFixed();
        Assert.Equal(-1, last.numHazardsToFix);
        Assert.True(last.requirementsMet);
        Assert.True(last.gameObject.activeSelf);
    }

    [Fact]
    public void RestartFromCheckpointNeedsTheSaveThenRestoresGatesHazardCountsAndCows()
    {
        PlayLevel(3);
        _level level = FarmScene.game.levels[3];
        _gate gate = level.Gates[0].Gate;
        _cow cow = level.hazards[0].GetComponent<_cow>();
        Vector3 cowStart = cow.transform.position;
        // Before the save checkpoint is hit, RestartFromCheckpoint returns false and the level
        // stays on checkpoint 0.
        Assert.False(level.RestartFromCheckpoint());
        Assert.Equal(0, level.currentCheckpoint);

        Do("hold W 1.5", "wait 1", "hold W 4", "wait 2");
        Assert.True(cow.isPathfinding);
        Assert.Equal(0, Cp(3, 2).numHazardsToFix);
        // Letting the cow walk and then closing the gate gives the restart something to put back:
        // the gate open at 90 degrees, one hazard to fix at checkpoint 2, and the cow at its start
        // and not pathfinding.
        gate.InstantlyCloseGate();

        Assert.True(level.RestartFromCheckpoint());
        Assert.Equal(2, level.currentCheckpoint);
        Assert.True(gate.isOpen);
        Assert.Equal(90, gate.transform.eulerAngles.y, 1f);
        Assert.Equal(1, Cp(3, 2).numHazardsToFix);
        Assert.False(cow.isPathfinding);
        // Unity's Vector3 == compares within a small tolerance, while Assert.Equal would need
        // exact equality.
        Assert.True(cowStart == cow.transform.position);
    }

    /// <summary>
    /// Each case checks the yaw after one frame. An open angle of 90 turns up from 0 to 9, while
    /// 270 and -90 both turn the short way down to 351, which is -9. After two seconds the yaw
    /// equals the open angle wrapped into 0 to 360: (90 + 360) % 360 = 90, (270 + 360) % 360 = 270
    /// and (-90 + 360) % 360 = 270.
    /// </summary>
    [Theory]
    [InlineData(90, 9)]
    [InlineData(270, 351)]
    [InlineData(-90, 351)]
    public void GateEasesTheShortWayToItsOpenAngleAndIsOpenOnlyOnceThere(float openAngle, float afterOneFrame)
    {
        PlayLevel(3);
        _gate gate = FarmScene.game.levels[3].Gates[0].Gate;
        gate.openAngle = openAngle;
        gate.OpenGate();
        Host.Frame();
        // Here the last argument is a count of decimal places that both values are rounded to; the
        // 1f used elsewhere is a tolerance.
        Assert.Equal(afterOneFrame, gate.transform.eulerAngles.y, 1);
        Assert.False(gate.isOpen);
        Do("wait 2");
        Assert.True(gate.isOpen);
        Assert.Equal((openAngle + 360) % 360, gate.transform.eulerAngles.y, 1f);
    }

    [Fact]
    public void DismountCheckpointParksTheQuadAndSetsThePlayerBesideItUnableToRemount()
    {
        PlayLevel(2);
        _atv atv = FarmScene.quad.GetComponent<_atv>();
        GameObject player = FarmScene.characters[0];
        // The two holds ride to the dismount checkpoint, and the wait lets it park the quad at
        // (202.5, 0, 28) and place the player at (200, 0, 29).
        Do("hold W 3.5", "hold W 1.5", "wait 2");
        Assert.False(atv.RiderIsOnQuad);
        Assert.True(new Vector3(202.5f, 0, 28) == FarmScene.quad.transform.position);
        Assert.True(new Vector3(200, 0, 29) == player.transform.position);

        // Holding D and then W walks the player to about x 201.6, next to the quad, yet
        // RiderIsOnQuad stays false.
        Do("hold D 1.286", "hold W 1");
        Assert.InRange(player.transform.position.x, 201.5f, 201.7f);
        Assert.False(atv.RiderIsOnQuad);
    }

    [Fact]
    public void LostSheepCountDownInWordsAndTheLastEndsTheFreeRoamingLevel()
    {
        PlayLevel(9);
        Do("hold W 2");
        // The number of sheep still to find is written in words, and finding the last one
        // completes the level with 300 points saved.
        Assert.Contains("Hint: Sheep found! Find two more sheep.", Screen());
        Do("hold W 1");
        Assert.Contains("Hint: Sheep found! Find one more sheep.", Screen());
        Do("hold W 1.5");
        Assert.Equal(_menuSystem.menuScreen.levelComplete, FarmScene.menu.current);
        Assert.Equal(300, PlayerPrefs.GetInt("points"));
    }

    [Fact]
    public void FiniteItemRunsOutSoTheNextHazardStillCostsALife()
    {
        PlayLevel(1);
        // Six seconds of walking uses up the spade, so the inventory's count drops to 0 while the
        // spade stays the current item; a later pothole then still costs a life and shows its
        // message.
        Do("hold W 6");
        Assert.Equal(0, FarmScene.game.GetComponent<_inventory>().numItem);
        Do("hold D 2.571", "hold W 7");
        Assert.Equal(2, Lives);
        Assert.Contains("Ouch! Pothole trip.", Screen());
        Assert.Equal(_game.ItemType.Spade, FarmScene.game.GetComponent<_inventory>().currentItem);
    }
}
