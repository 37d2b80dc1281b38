// The levels of the farm scene, built in code: what the Unity scene holds under each level object.
//
// Layout. Level n lies around x = 100n; its start is (100n, 0, 0) heading +z (rotation 0). Below, "z" is the
// position along the path (on x = 100n), "side" an x offset from it. Walking is 3 m/s, the quad and tractor
// speed up to 9 m/s. Holding W from the start reaches each checkpoint in turn, fixing the path's hazards with
// the item picked up before them. Each "behind" item sits at z -2.5: from the start, `hold S 1` backs into it.
// Checkpoints are 2 x 2 x 1 triggers; cpN is the Checkpoints index; [n] = its numHazardsToFix.
//
// L0  _level       backdrop at x 0: no checkpoints, never started by the menus.
// L1  _levelOne    "First steps" (walking)
//     z 3 InvisibleWall (solid, lists the 4 characters' colliders: walked through) | z 6 cp0 _checkpoint (arrow
//     _arrow id 0; on completion Signpost shown, Barrier hidden) | z 8-10 Step (0.3 high, lifts the player) |
//     z 13 cp1 _inventoryCheckpoint + _item Spade (amount 1), inside Shed (_building, cutaway while inside) |
//     z 17 Pothole (needs Spade: fixed, spade used up) | z 21 cp2 _checkpoint [1] (last) |
//     behind: Pothole (no spade: trip, life)
// L2  _levelTwo    "Quad bike": UseQuadBike, quad at z 9, helmet required
//     z 3 HelmetPoint (_helmetAdditionalCheckpoint, Additional) | z 5.5 cp0 _checkpoint | z 9 quad: walk into it
//     to ride | z 16 cp1 _checkpoint VehicleRequired | z 21 Cowpat (quad: splat) | z 27 cp2 _checkpointDismountQuad
//     (VehicleRequired; quad parked at side +2.5 z 28, player set at z 29, no remount) | z 33 cp3 _quadCheckpoint
//     (last, walked to) | side +2.5 z 20 Pothole (quad jolt: `hold W 3.5`, `hold W+D 0.5`, `hold W 0.5`) |
//     side -3 z 20 Rock (solid; crash above speed 6: `hold W 3.5`, `hold W+A 0.6`, `hold W 1`) | behind: CowD
//     (faces -z at z -5, danger zone z -4.4..-2.4: kicks the player backing in, or the quad: `hold W 3`, `hold S 3`)
// L3  _levelThree  "Gates and the save point": UseSaveCheckpoint, RestartCheckpointID 2
//     z 4 cp0 _checkpointGate (opens Gate and FieldGate) | z 9 Gate (_padlockedGate, hinge at side -2.5, closed
//     across the path, padlock shown when closed), FieldGate (_gate at side +3, beside the path) | z 13 cp1 _checkpointSave (banks points; saves gates, hazard counts, cows)
//     | z 16-18 CowC's safe zone across the path (cow at side +2.5 faces -x; walks off to +x: fixed) |
//     z 21 cp2 _checkpointGate [1] (closes both gates behind) | z 27 cp3 _checkpoint (last) | side -4 z 16-26 Pond
//     (trigger tagged water: drowning; after cp2, `hold W 8.2` from the start: `hold A 1.3`, `hold W 1`) |
//     behind: Cowpat (slip, life)
// L4  _levelFour   "Tractor": tractor placed at z 14 heading +z (its CheckBehind trigger covers z 9-12)
//     z 4 Nest (_nestCheckpoint, Additional) inside HayShed (_building2: roof and wall hidden while inside) |
//     z 11.3 cp0 _enterTractorCheckpoint mustCheck (the tractor starts; "enter" message once nest and back
//     are checked and the hint is cleared: `hold W 3` stops at z 9, then click ClearHint) | z 24 DangerPoint (_dangerCheckpoint, Additional: uh-oh) |
//     z 32 cp1 _checkpointFreeze (last; freezes the tractor) | behind: HotPipe (_pipeBurn, life)
// L5  _levelFive   "Hose": IsHoseLevel
//     z 5 cp0 _hoseTest + _item Hose (hose reel; tap at side -2 holds its disableCollider) | z 10, z 14 Cowpats
//     (solid once the hose is picked up: walk up to one, release W, the spray cleans it) | z 19 cp1
//     _checkpoint [2] (last) | behind: HoseOnTheGround (_hoseTrip, knock-down, life)
// L6  _levelSix    "Chemicals": ChemicalsRequired, IsGlovesLevel
//     z 3 Gloves (_additionalCheckpoint 0.8 wide, cp0's additional checkpoint) | z 6 cp0 _checkpoint | z 10 cp1
//     _inventoryCheckpoint + _chemicals (without gloves: life, poisoned; to skip the gloves: `hold D 0.5`,
//     `hold W 0.5`, `hold A 0.5`, then W along side +0.9) | z 13.5 handle (0.5 wide), z 15 wire (4 wide) of
//     ElectricFence (touching the handle switches it off) | z 19 cp2 _returnChemicalsCheckpoint (last) |
//     behind: ElectricFenceBehind's wire (shock, life, pushed back)
// L7  _levelSeven  "Bull": IsBullLevel
//     z 5 cp0 _inventoryCheckpoint + _item Spade | z 10 Gorse (needs Spade: dies) | z 15 cp1 _checkpoint [1] |
//     z 23 cp2 _checkpoint (last) | side +4..+12 z 6..22 BullField (_bullBoundary; bull at side +9 z 14:
//     from z 12, `hold D 1.3`, `hold W 1.5` to get charged) | behind: Gorse (no spade: life)
// L8  _levelEight  "Feed the cows": quad at side -4 z 0 (no helmet needed, HayTooHeavyForQuad: mounting it,
//     `hold A 1.3`, `hold W 1.3`, loses all lives), tractor placed at z 18 heading +z (CheckBehind z 13-16)
//     z 5 cp0 _checkpoint | z 8-10 CowE's safe zone across the path (cow at side +2.5: fixed) | z 15 cp1 _loadHay
//     [1] (the tractor starts) | z 30 cp2 _feedOutHay (hay shown, CowF at side +5 z 32 walks off) | z 38 cp3
//     _checkpoint (last) | CowField (_paddockCowsManager: CowE, CowF); CowWall (_invisibleWall, lists CowF) at
//     side +7.5 z 32 | behind: the delivery van's lane (spawned van, _aiMoving loop of 4 waypoints at
//     side -10..+10, z -3..-9; hit: all lives)
// L9  _levelNine   "Lost sheep": IsFreeRoamingLevel, StartsOnQuadBike at the start, no checkpoints
//     z 10, 20, 30 LostSheep1-3 (_sheepFoundCheckpoint, found by the quad; "Find two/one more"; all found: level
//     complete) | side +4 z 15 GrazingSheep (tagged sheep, solid: the quad hitting it loses all lives:
//     `hold W 1.5`, `hold W+D 0.8`, `hold W 0.5`) | side -5 z 20 Pond (water: the quad drowns: `hold W 1.5`,
//     `hold W+A 1`, `hold W 0.5`)
// L10 _levelTen    "Bridge repairs": IsFinalLevel
//     z 5 cp0 _inventoryCheckpoint + _item Hammer | z 9 Fence (_fenceHazard, needs Hammer) | z 12 cp1
//     _checkpoint deferHazards (the fence counts for cp2) | z 14-22 Bridge (tag bridge) with BridgeMusic
//     (_musicBoundary) | z 16 Railings (_RailingsHazard, needs Hammer) | z 20 cp2 _bridgeRailingsCheckpoint [2]
//     (new railings shown) | z 26 cp3 _checkpoint (last) | behind: Fence (no hammer: life)
// Also: Tools (PrefabFixer with the cow prefab made by Host.MakePrefab).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Icon = _hazardMessageSystem.hintMessageIcon;
using Item = _game.ItemType;
using Sfx = _soundfx.soundFXType;

public static partial class FarmScene
{
    static Transform root;
    static float X;
    static readonly List<CheckpointData> cps = new List<CheckpointData>();
    static readonly List<GameObject> hz = new List<GameObject>();
    static readonly List<AdditionalData> extra = new List<AdditionalData>();
    static Material cowMat, cowOutlinedMat;
    static readonly GameObject[] none = new GameObject[0];

    static _level[] BuildLevels()
    {
        cowMat = BlankMaterial();
        cowMat.name = "Cow";
        cowOutlinedMat = BlankMaterial();
        cowOutlinedMat.name = "CowOutlined";
        _level[] levels = { Done(NewLevel<_level>(0, "")), LevelOne(), LevelTwo(), LevelThree(), LevelFour(), LevelFive(),
            LevelSix(), LevelSeven(), LevelEight(), LevelNine(), LevelTen() };
        X = 0;
        root = null;
        GameObject prefab = Cow("Cow", 0, -50, 0, new float[0], 0, false);
        Host.MakePrefab(prefab);
        Obj("Tools", null, Vector3.zero).AddComponent<PrefabFixer>().CowPrefab = prefab;
        return levels;
    }

    static _level LevelOne()
    {
        _levelOne l = NewLevel<_levelOne>(1, "Walk to each flag. Potholes trip you up: fill them with the spade.");
        GameObject wall = Zone("InvisibleWall", 0, 3, new Vector3(4, 2, 0.3f), false);
        wall.AddComponent<_invisibleWall>().objectsToIgnore = System.Array.ConvertAll(characters, c => (Collider)c.GetComponent<BoxCollider>());
        _checkpoint c0 = Cp<_checkpoint>("Checkpoint0", 6, "Walk to the flag");
        Obj("Arrow", c0.transform, P(0, 6) + Vector3.up * 3).AddComponent<_arrow>().checkpointID = 0;
        c0.EnableOnComplete = new[] { Deco("Signpost", 1.5f, 7) };
        c0.DisableOnComplete = new[] { Deco("Barrier", -1.5f, 7) };
        l.disableOnStart = c0.EnableOnComplete;
        c0.EnableOnComplete[0].SetActive(false);
        l.enableForThisLevelOnly = c0.DisableOnComplete;
        GameObject step = Obj("Step", root, P(0, 9) + Vector3.up * 0.15f);
        Box(step, new Vector3(3, 0.3f, 2));
        step.AddComponent<_step>();
        _building shed = Zone("Shed", 0, 13, new Vector3(4, 3, 4)).AddComponent<_building>();
        shed.full = Deco("ShedFull", 0, 13, shed.transform);
        shed.cutaway = Deco("ShedCutaway", 0, 13, shed.transform);
        Pickup<_item>("Spade", 13, "Pick up the spade", Item.Spade, _inventory.displayedItem.spade, 1);
        Hazard<_pothole>("Pothole", 0, 17, new Vector3(1.5f, 0.4f, 1), Item.Spade, Sfx.spadeDig);
        Cp<_checkpoint>("Checkpoint2", 21, "Fill the pothole, then walk on", 1);
        Hazard<_pothole>("PotholeBehind", 0, -2.5f, new Vector3(1.5f, 0.4f, 1), Item.Spade, Sfx.spadeDig);
        return Done(l);
    }

    static _level LevelTwo()
    {
        _levelTwo l = NewLevel<_levelTwo>(2, "Wear a helmet on the quad bike.");
        l.UseQuadBike = true;
        l.QuadBikePosition = P(0, 9);
        _helmetAdditionalCheckpoint helmet = Zone("HelmetPoint", 0, 3, new Vector3(2, 2, 1)).AddComponent<_helmetAdditionalCheckpoint>();
        helmet.gameObject.AddComponent<MeshRenderer>().material = BlankMaterial();
        helmet.turnGreen = true;
        helmet.itemType = Item.Helmet;
        helmet.destroyAfter = true;
        helmet.quad = quad;
        Extra(helmet.gameObject);
        Cp<_checkpoint>("Checkpoint0", 5.5f, "Put on the helmet and get on the quad", 0, Icon.helmet);
        Cp<_checkpoint>("Checkpoint1", 16, "Ride to the field", 0, Icon.quadbike).VehicleRequired = true;
        Hazard<_cowpat>("Cowpat", 0, 21, new Vector3(1.4f, 1.2f, 0.6f), Item.Hose, Sfx.cowpatSplat, "cowpat");
        _checkpointDismountQuad park = Cp<_checkpointDismountQuad>("Checkpoint2", 27, "Park the quad here");
        park.VehicleRequired = true;
        park.quadPos = P(2.5f, 28);
        park.playerPos = P(0, 29);
        Cp<_quadCheckpoint>("Checkpoint3", 33, "Walk to the shed").isCheckpointForLevel = true;
        Hazard<_pothole>("Pothole", 2.5f, 20, new Vector3(1.5f, 0.4f, 1), Item.Spade, Sfx.spadeDig);
        Zone("Rock", -3, 20, new Vector3(2, 1.5f, 2), false);
        Cow("CowD", 0, -5, 180, new float[] { 0, -12, 5, -14 }, 21);
        return Done(l);
    }

    static _level LevelThree()
    {
        _levelThree l = NewLevel<_levelThree>(3, "Close gates behind you and give cows room.");
        l.UseSaveCheckpoint = true;
        l.RestartCheckpointID = 2;
        _padlockedGate gate = Obj("Gate", root, P(-2.5f, 9)).AddComponent<_padlockedGate>();
        gate.openAngle = 90;
        gate.speed = 3;
        Box(Child(gate.gameObject, "Panel", new Vector3(1.5f, 0, 0)), new Vector3(3, 1.2f, 0.2f)).center = new Vector3(0, 0.6f, 0);
        gate.padlock = Deco("Padlock", 0.3f, 9, gate.transform);
        _gate fieldGate = Obj("FieldGate", root, P(3, 9)).AddComponent<_gate>();
        fieldGate.openAngle = 90;
        fieldGate.speed = 3;
        l.Gates = new[] { new GateData { Gate = gate, StartAction = GateData.GateActions.Close }, new GateData { Gate = fieldGate, StartAction = GateData.GateActions.Close } };
        _checkpointGate open = Cp<_checkpointGate>("Checkpoint0", 4, "Open the gate", 0, Icon.padlock);
        open.gate = gate.gameObject;
        open.extraGates = new[] { fieldGate.gameObject };
        Cp<_checkpointSave>("Checkpoint1", 13, "Progress saved").levelScript = l;
        Cow("CowC", 2.5f, 17, 270, new float[] { 9, 17, 9, 24 }, 31);
        _checkpointGate close = Cp<_checkpointGate>("Checkpoint2", 21, "Let the cow walk off, then close the gate", 1, Icon.cow);
        close.gate = gate.gameObject;
        close.extraGates = open.extraGates;
        Cp<_checkpoint>("Checkpoint3", 27, "Walk on to the yard");
        Zone("Pond", -4, 21, new Vector3(3, 2, 10), true, "water");
        Hazard<_cowpat>("CowpatBehind", 0, -2.5f, new Vector3(1.4f, 1.2f, 0.6f), Item.Hose, Sfx.cowpatSplat, "cowpat");
        return Done(l);
    }

    static _level LevelFour()
    {
        _levelFour l = NewLevel<_levelFour>(4, "Check for nests and behind the tractor before you drive.");
        l.ResetTractorPosition = true;
        l.OverrideTractorPosition = P(0, 14);
        l.OverrideTractorRotation = 0;
        _nestCheckpoint nest = Zone("Nest", 0, 4, new Vector3(1.5f, 1, 1)).AddComponent<_nestCheckpoint>();
        nest.gameObject.AddComponent<MeshRenderer>().material = BlankMaterial();
        nest.message = "A bird's nest: leave it be. Now check behind the tractor.";
        nest.icon = Icon.magnifyingGlass;
        Extra(nest.gameObject);
        _building2 shed = Zone("HayShed", 0, 4, new Vector3(4, 3, 5)).AddComponent<_building2>();
        shed.fullShed = new[] { Deco("ShedRoof", 0, 4, shed.transform), Deco("ShedWall", -2, 4, shed.transform) };
        _enterTractorCheckpoint enter = Cp<_enterTractorCheckpoint>("Checkpoint0", 11.3f, "Check for nests and behind the tractor", 0, Icon.tractor);
        enter.mustCheck = true;
        enter.enterTractorMessage = "All clear: climb into the tractor";
        enter.enterTractorIcon = Icon.tractor;
        Extra(Zone("DangerPoint", 0, 24, new Vector3(2, 2, 1)).AddComponent<_dangerCheckpoint>().gameObject);
        Cp<_checkpointFreeze>("Checkpoint1", 32, "Drive to the field").toFreeze = tractor;
        Zone("HotPipe", 0, -2.5f, new Vector3(2, 1, 1)).AddComponent<_pipeBurn>();
        return Done(l);
    }

    static _level LevelFive()
    {
        _levelFive l = NewLevel<_levelFive>(5, "Hose the cowpats off the path.");
        l.IsHoseLevel = true;
        GameObject reel = Obj("HoseReel", root, P(0, 5));
        _hoseTest hose = Cp<_hoseTest>("Hose", 5, "Pick up the hose", 0, Icon.hose, reel.transform);
        hose.isItem = true;
        hose.gameObject.AddComponent<_item>().itemType = Item.Hose;
        hose.hoseParticleSystem = Particles("Spray", hose.transform, hose.transform.position);
        hose.hoseParticleSystem.enableEmission = false;
        hose.hoseParticleSystem.startSpeed = 3;
        hose.hoseParticleSystem.startLifetime = 1;
        hose.waypointEffects = Deco("HoseMarker", 0, 5, hose.transform);
        GameObject coil = Deco("HoseCoil", 0, 5, reel.transform);
        Body(coil, true).useGravity = false;
        hose.cylinders = new[] { coil };
        GameObject tap = Zone("Tap", -2, 5, new Vector3(0.5f, 1, 0.5f), false);
        hose.attachment = tap.transform;
        hose.disableCollider = tap.GetComponent<Collider>();
        Hazard<_cowpat>("Cowpat1", 0, 10, new Vector3(1.4f, 1.2f, 0.6f), Item.Hose, Sfx.cowpatSplat, "cowpat");
        Hazard<_cowpat>("Cowpat2", 0, 14, new Vector3(1.4f, 1.2f, 0.6f), Item.Hose, Sfx.cowpatSplat, "cowpat");
        Cp<_checkpoint>("Checkpoint1", 19, "Stand still to spray the cowpats", 2, Icon.hose);
        Zone("HoseOnTheGround", 0, -2.5f, new Vector3(2, 0.4f, 0.6f)).AddComponent<_hoseTrip>().forceMultiplier = 300;
        return Done(l);
    }

    static _level LevelSix()
    {
        _levelSix l = NewLevel<_levelSix>(6, "Wear gloves to handle chemicals, then put them back.");
        l.ChemicalsRequired = true;
        l.IsGlovesLevel = true;
        _additionalCheckpoint gloves = Zone("Gloves", 0, 3, new Vector3(0.8f, 2, 0.8f)).AddComponent<_additionalCheckpoint>();
        gloves.gameObject.AddComponent<MeshRenderer>().material = BlankMaterial();
        gloves.turnGreen = true;
        gloves.itemType = Item.Gloves;
        gloves.destroyAfter = true;
        Cp<_checkpoint>("Checkpoint0", 6, "Put on the gloves", 0, Icon.gloves).AdditionalCheckpoints = new[] { gloves.gameObject };
        Pickup<_chemicals>("Chemicals", 10, "Pick up the chemicals", Item.Chemicals, _inventory.displayedItem.chemicals, 0).gloves = gloves.gameObject;
        ElectricFence("ElectricFence", 15, 0, 13.5f);
        Cp<_returnChemicalsCheckpoint>("Checkpoint2", 19, "Return the chemicals to the store", 0, Icon.chemicals).chemicals = Deco("ChemicalsOnShelf", 1.5f, 19);
        ElectricFence("ElectricFenceBehind", -2.5f, 3, -4);
        return Done(l);
    }

    static _level LevelSeven()
    {
        _levelSeven l = NewLevel<_levelSeven>(7, "Clear the gorse and keep out of the bull's field.");
        l.IsBullLevel = true;
        Pickup<_item>("Spade", 5, "Pick up the spade", Item.Spade, _inventory.displayedItem.spade, 0);
        Gorse("Gorse", 10);
        Cp<_checkpoint>("Checkpoint1", 15, "Dig out the gorse", 1, Icon.spade);
        Cp<_checkpoint>("Checkpoint2", 23, "Walk past the bull's field");
        GameObject bull = Obj("Bull", root, P(9, 14));
        bull.AddComponent<Animator>();
        NavMeshAgent agent = bull.AddComponent<NavMeshAgent>();
        agent.speed = 2.5f;
        agent.stoppingDistance = 1;
        bull.AddComponent<_bull>();
        Zone("BullField", 8, 14, new Vector3(8, 3, 16)).AddComponent<_bullBoundary>().bull = bull;
        Gorse("GorseBehind", -2.5f);
        return Done(l);
    }

    static _level LevelEight()
    {
        _levelEight l = NewLevel<_levelEight>(8, "Feed the cows. Hay is too heavy for the quad: use the tractor.");
        l.UseQuadBike = true;
        l.HelmetRequired = false;
        l.HayTooHeavyForQuad = true;
        l.QuadBikePosition = P(-4, 0);
        l.ResetTractorPosition = true;
        l.OverrideTractorPosition = P(0, 18);
        l.OverrideTractorRotation = 0;
        Cp<_checkpoint>("Checkpoint0", 5, "Walk up to the cow from the front").AdditionalCheckpoints = new[] { Deco("HayBales", 2, 12) };
        GameObject cowE = Cow("CowE", 2.5f, 9, 270, new float[] { 9, 9, 9, 13 }, 81);
        _loadHay load = Cp<_loadHay>("Checkpoint1", 15, "Load the hay onto the tractor", 1, Icon.tractor);
        load.enterTractorMessage = "";
        load.AdditionalCheckpoints = new[] { Deco("HayOnTrailer", 0, 15) };
        _feedOutHay feed = Cp<_feedOutHay>("Checkpoint2", 30, "Drive to the cows and feed out the hay");
        GameObject cowF = Cow("CowF", 5, 32, 90, new float[] { 10, 32, 10, 40 }, 83);
        feed.hay = l.fedOutHay = new[] { Deco("FedHay", 3.5f, 30) };
        feed.hay[0].SetActive(false);
        feed.levelLink = l;
        feed.cows = new[] { cowF };
        Cp<_checkpoint>("Checkpoint3", 38, "Park the tractor");
        Obj("CowField", root, P(6, 20)).AddComponent<_paddockCowsManager>().cows = new[] { cowE, cowF };
        Zone("CowWall", 7.5f, 32, new Vector3(0.3f, 2, 4), false).AddComponent<_invisibleWall>().objectsToIgnore = new[] { cowF.GetComponent<Collider>() };
        GameObject van = Obj("DeliveryVan", root, P(-10, -3));
        Body(van, true);
        Box(van, new Vector3(4, 2, 2)).center = new Vector3(0, 1, 0);
        van.AddComponent<NavMeshAgent>().speed = 6;
        _aiMoving drive = van.AddComponent<_aiMoving>();
        drive.startOnStart = true;
        drive.waypoints = new[] { Waypoint("VanStop0", -10, -3, 0), Waypoint("VanStop1", 10, -3, 1), Waypoint("VanStop2", 10, -9, 2), Waypoint("VanStop3", -10, -9, 3) };
        van.AddComponent<_deliveryVanHit>();
        l.SpawnedObjects = new[] { new SpawnerData { Prefab = Host.MakePrefab(van), Position = P(-10, -3), Rotation = 90 } };
        return Done(l);
    }

    static _level LevelNine()
    {
        _levelNine l = NewLevel<_levelNine>(9, "Three sheep have got out. Find them on the quad.");
        l.IsFreeRoamingLevel = true;
        l.UseQuadBike = true;
        l.StartsOnQuadBike = true;
        l.QuadBikePosition = P(0, 0);
        l.PlayerPosition = P(-2, 0);
        l.DefaultObjective = "Drive around and find the lost sheep";
        l.lostSheep = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject found = Zone("LostSheep" + (i + 1), 0, 10 * (i + 1), new Vector3(3, 2, 2));
            found.AddComponent<_sheepFoundCheckpoint>().levelLink = l;
            Sheep("Sheep", found.transform, found.transform.position, false);
            l.lostSheep[i] = found;
        }
        Sheep("GrazingSheep", root, P(4, 15), true);
        Zone("Pond", -5, 20, new Vector3(4, 2, 6), true, "water");
        return Done(l);
    }

    static _level LevelTen()
    {
        _levelTen l = NewLevel<_levelTen>(10, "Mend the fence and the bridge railings.");
        l.IsFinalLevel = true;
        Pickup<_item>("Hammer", 5, "Pick up the hammer", Item.Hammer, _inventory.displayedItem.hammer, 0);
        _fenceHazard fence = Fence("Fence", 9);
        Cp<_checkpoint>("Checkpoint1", 12, "Head for the bridge").deferHazards = true;
        Deco("Bridge", 0, 18).tag = "bridge";
        _musicBoundary music = Zone("BridgeMusic", 0, 18, new Vector3(4, 3, 8)).AddComponent<_musicBoundary>();
        music.level = 10;
        music.musicToPlay = _musicFX.songName.RoboWestern;
        _RailingsHazard railings = Hazard<_RailingsHazard>("Railings", 0, 16, new Vector3(2, 1.5f, 0.6f), Item.Hammer, Sfx.hammering);
        railings.fixedRailings = Deco("RailingsFixed", 1.2f, 16);
        railings.fixedRailings.AddComponent<_bridgeRailings>();
        railings.unfixedRailings = Deco("RailingsBroken", 1.2f, 16);
        railings.unfixedRailings.AddComponent<_bridgeRailings>();
        _bridgeRailingsCheckpoint mend = Cp<_bridgeRailingsCheckpoint>("Checkpoint2", 20, "Mend the railings", 2, Icon.hammer);
        mend.bridgeRailings = Deco("NewRailings", -1.2f, 18);
        Cp<_checkpoint>("Checkpoint3", 26, "Walk home over the bridge");
        _fenceHazard behind = Fence("FenceBehind", -2.5f);
        l.disableOnStart = new[] { railings.fixedRailings, mend.bridgeRailings };
        l.enableForThisLevelOnly = new[] { railings.unfixedRailings };
        foreach (GameObject go in new[] { railings.fixedRailings, mend.bridgeRailings, fence.fixedFence, behind.fixedFence })
            go.SetActive(false);
        return Done(l);
    }

    // ---- building blocks ----

    static Vector3 P(float side, float z)
    {
        return new Vector3(X + side, 0, z);
    }

    static T NewLevel<T>(int n, string begin) where T : _level
    {
        X = n * 100;
        root = Obj("Level" + n, null, new Vector3(X, 0, 0)).transform;
        T l = root.gameObject.AddComponent<T>();
        l.PlayerPosition = P(0, 0);
        l.LevelBeginMessage = begin;
        l.Gates = new GateData[0];
        l.SpawnedObjects = new SpawnerData[0];
        l.EnableOnFutureLevels = l.DisableOnFutureLevels = l.disableOnStart = l.enableForThisLevelOnly = l.fedOutHay = l.lostSheep = none;
        cps.Clear();
        hz.Clear();
        extra.Clear();
        return l;
    }

    static _level Done(_level l)
    {
        l.Checkpoints = cps.ToArray();
        l.hazards = hz.ToArray();
        l.Additional = extra.ToArray();
        return l;
    }

    // An object on the ground with a box of the given size standing on it.
    static GameObject Zone(string name, float side, float z, Vector3 size, bool trigger = true, string tag = null, Transform parent = null)
    {
        GameObject go = Obj(name, parent ?? root, P(side, z), tag);
        Box(go, size, trigger).center = new Vector3(0, size.y / 2, 0);
        return go;
    }

    // Visible placeholder art.
    static GameObject Deco(string name, float side, float z, Transform parent = null)
    {
        GameObject go = Obj(name, parent ?? root, P(side, z));
        go.AddComponent<MeshRenderer>().material = BlankMaterial();
        return go;
    }

    static void Extra(GameObject go)
    {
        extra.Add(new AdditionalData { GameObject = go });
    }

    static T Cp<T>(string name, float z, string hint, int hazards = 0, Icon icon = Icon.defaultIcon, Transform parent = null) where T : _checkpoint
    {
        T c = Zone(name, 0, z, new Vector3(2, 2, 1), true, null, parent).AddComponent<T>();
        c.hintMessage = hint;
        c.icon = icon;
        c.afterHazardsFixedMessage = "";
        c.numHazardsToFix = hazards;
        c.AdditionalCheckpoints = c.EnableOnComplete = c.DisableOnComplete = none;
        cps.Add(new CheckpointData { Checkpoint = c, ActivateOnStartup = cps.Count == 0 });
        return c;
    }

    // An item picked up at its checkpoint (amount 0: unlimited).
    static T Pickup<T>(string name, float z, string hint, Item type, _inventory.displayedItem shown, int amount) where T : _item
    {
        _inventoryCheckpoint c = Cp<_inventoryCheckpoint>(name, z, hint, 0, (Icon)System.Enum.Parse(typeof(Icon), shown.ToString()));
        c.isItem = true;
        c.itemToDisplay = shown;
        T item = c.gameObject.AddComponent<T>();
        item.itemType = type;
        item.finiteAmount = amount > 0;
        item.amount = amount;
        item.destroyAfter = true;
        return item;
    }

    static T Hazard<T>(string name, float side, float z, Vector3 size, Item need, Sfx sound, string tag = null) where T : _hazard
    {
        T h = Zone(name, side, z, size, true, tag).AddComponent<T>();
        h.itemNeeded = need;
        h.soundEffect = sound;
        h.destroyAfter = true;
        hz.Add(h.gameObject);
        return h;
    }

    static void Gorse(string name, float z)
    {
        _gorseHazard g = Hazard<_gorseHazard>(name, 0, z, new Vector3(2, 1.5f, 1), Item.Spade, Sfx.spadeDig);
        g.destroyAfter = false;
        g.liveGorse = Deco(name + "Live", 0, z, g.transform);
        g.deadGorse = Deco(name + "Dead", 0, z, g.transform);
        g.deadGorse.SetActive(false);
    }

    static _fenceHazard Fence(string name, float z)
    {
        _fenceHazard f = Hazard<_fenceHazard>(name, 0, z, new Vector3(2, 1.5f, 0.6f), Item.Hammer, Sfx.hammering);
        f.fixedFence = Deco(name + "Fixed", 0, z);
        f.unfixedFence = Deco(name + "Broken", 0, z);
        return f;
    }

    // A wire across the path at z, and its switch-off handle.
    static void ElectricFence(string name, float z, float handleSide, float handleZ)
    {
        _electricFence fence = Obj(name, root, P(0, z)).AddComponent<_electricFence>();
        fence.destroyAfter = true;
        fence.wire = Zone(name + "Wire", 0, z, new Vector3(4, 1.2f, 0.2f), false, null, fence.transform);
        fence.wire.AddComponent<_electricFencePart>().isWire = true;
        fence.handle = Zone(name + "Handle", handleSide, handleZ, new Vector3(0.5f, 1.2f, 0.3f), false, null, fence.transform);
        fence.handle.AddComponent<_electricFencePart>();
        hz.Add(fence.gameObject);
    }

    static Transform Waypoint(string name, float side, float z, int id)
    {
        GameObject wp = Zone(name, side, z, new Vector3(1.5f, 2, 1.5f), true, "waypoint");
        wp.AddComponent<MeshRenderer>();
        wp.AddComponent<_waypointID>().ID = id;
        return wp.transform;
    }

    // A cow facing yaw, with its safe zone in front and danger zone behind; route: side, z pairs of its waypoints.
    static GameObject Cow(string name, float side, float z, float yaw, float[] route, int firstId, bool inLevel = true)
    {
        GameObject cow = Obj(name, root, P(side, z), "cow");
        cow.transform.eulerAngles = new Vector3(0, yaw, 0);
        Body(cow, false).constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
        Box(cow, new Vector3(1.2f, 1.4f, 1.2f)).center = new Vector3(0, 0.7f, 0);
        Animator animator = cow.AddComponent<Animator>();
        animator.AddClipEvent("Attack", 0.5f, "KickEvent");
        animator.AddClipEvent("Attack", 1.0f, "EndOfKick");
        cow.AddComponent<NavMeshAgent>().speed = 2;
        cow.AddComponent<_cowAnimation>().data = new List<_cowAnimation.cowActivity> { _cowAnimation.cowActivity.Idle2,
            _cowAnimation.cowActivity.Idle3, _cowAnimation.cowActivity.Wash, _cowAnimation.cowActivity.Eat, _cowAnimation.cowActivity.Shake };
        Transform[] waypoints = new Transform[route.Length / 2];
        for (int i = 0; i < waypoints.Length; i++)
            waypoints[i] = Waypoint(name + "Waypoint" + (i + 1), route[2 * i], route[2 * i + 1], firstId + i);
        cow.AddComponent<_aiCowMoving>().waypoints = waypoints;
        _cow c = cow.AddComponent<_cow>();
        c.cowRenderer = cow.AddComponent<MeshRenderer>();
        c.cowRenderer.material = c.cowMat = cowMat;
        c.cowOutlinedMat = cowOutlinedMat;
        foreach (bool safe in new[] { true, false })
        {
            GameObject zone = Child(cow, safe ? "SafeZone" : "DangerZone", new Vector3(0, 0, safe ? 1.6f : -1.6f));
            Box(zone, safe ? new Vector3(3.2f, 2, 2) : new Vector3(2, 2, 2), true).center = new Vector3(0, 1, 0);
            zone.AddComponent<_cowZone>().isSafeZone = safe;
        }
        if (inLevel)
            hz.Add(cow);
        return cow;
    }

    static GameObject Sheep(string name, Transform parent, Vector3 position, bool solid)
    {
        GameObject sheep = Obj(name, parent, position, solid ? "sheep" : null);
        sheep.AddComponent<Animator>();
        sheep.AddComponent<_sheepAnimation>().data = new List<_sheepAnimation.sheepActivity> { _sheepAnimation.sheepActivity.Idle2,
            _sheepAnimation.sheepActivity.Idle3, _sheepAnimation.sheepActivity.Eat, _sheepAnimation.sheepActivity.Shake };
        if (solid)
            Box(sheep, new Vector3(0.8f, 1, 1.2f)).center = new Vector3(0, 0.5f, 0);
        return sheep;
    }
}
