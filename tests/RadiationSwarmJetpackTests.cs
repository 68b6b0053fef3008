/*
 * Covers several ship and space behaviours, each in its own test. A radiation pulse's buildup
 * reaches the ship log through a status event, and a swarm keeps its drones moving after a fixed
 * update. A remote swarm reads its sector from serialized data, and an enemy scanner adds and then
 * removes the crew's ship. The jetpack follows whether the crewman is parented to the ship's
 * platform, and scenario messages report speaker portraits. Two helpers build the shared pieces: a
 * crewman template for the prefab pool, and a session with buses, a spawned crewman, a client game
 * and a ship whose notification controller holds the given status events. The tests belong to the
 * Engine collection, so xUnit runs them one at a time against the shared engine state.
 */
using Photon.Pun;
using SYSALIN.Game.OrbitEffect;
using SYSALIN.Ship.Status;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Ship, space and game jobs 21-40 (sysalin-ship-space-game) left by RadiationTrackingSwarmTests: the
/// swarm's flight after its first think (25), the hazard warnings' way to the crew (21, 40) and
/// the scanners' scan of the crew's ship (39), the jetpack outside the ship (27) and the
/// scenario's portrait messages (36).
/// </summary>
[Collection("Engine")]
public class RadiationSwarmJetpackTests
{
    /// <summary>
    /// Builds an inactive crewman with locomotion, inventory, input, an animated model child, a
    /// Health attribute of 100 and a health component with a defense type. The LocalPlayer is
    /// linked to that locomotion and health. The object is left inactive because it serves as the
    /// template that PhotonNetwork.Instantiate clones.
    /// </summary>
    private static SYSALIN.Game.Player.LocalPlayer MakeCrewman()
    {
        var crewman = new GameObject("Crewman");
        crewman.SetActive(false);
        crewman.AddComponent<PhotonView>();
        var locomotion = crewman.AddComponent<CustomCharacterLocomotion>();
        crewman.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        crewman.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        crewman.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(crewman.transform);
        crewman.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>().Attributes =
            new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100) };
        var health = crewman.AddComponent<CustomCharacterHealth>();
        health.DefenseType = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var player = crewman.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        player.characterHealth = health;
        return player;
    }

    /// <summary>
    /// A session with its client game, buses, the local crewman and the crew's ship, whose
    /// notification controller holds the given status events.
    /// </summary>
    private static PlayerControlledShip StartSessionWithShip(params AbstractShipStatusEvent[] statusEvents)
    {
        // Resetting the engine and joining an offline room come first, so the networked objects
        // below are created in that room.
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var buses = new GameObject("Buses");
        buses.AddComponent<SYSALIN.Network.ModelEventBus>();
        buses.AddComponent<SYSALIN.Client.ViewEventBus>();
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = MakeCrewman().gameObject;
        // The crewman template was just cached in the pool under the key used here, so this spawn
        // clones it.
        PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity);
        var gameObject = new GameObject("ClientGame");
        gameObject.AddComponent<PhotonView>();
        gameObject.AddComponent<SYSALIN.Game.ClientGame>();
        var shipObject = new GameObject("Ship");
        // The ship stays inactive until its status component and its notification controller with
        // the given events are in place.
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        shipObject.AddComponent<ShipStatus>();
        var collection = ScriptableObject.CreateInstance<ShipStatusEventCollection>();
        collection.EventDefinitions = statusEvents;
        var controllerObject = new GameObject("Notifications");
        controllerObject.transform.SetParent(shipObject.transform);
        controllerObject.AddComponent<ShipStatusNotificationController>().eventCollection = collection;
        shipObject.SetActive(true);
        // Two frames let the new objects start before the test acts.
        Engine.RunFrames(2);
        return ship;
    }

    // Jobs 40 and 21: a radiation pulse's buildup warning reaches the ship's radiation status
    // event, which writes its log line once the pulse starts building up.
    [Fact]
    public void ARadiationPulsesBuildupWarnsTheCrew()
    {
        var buildupEvent = ScriptableObject.CreateInstance<RadiationPulseOrbitEffectEvent>();
        buildupEvent.trigger = RadiationPulseOrbitEffectEvent.ConditionTrigger.BuildupTrigger;
        buildupEvent.maxFrequency = 0;
        buildupEvent.logEvent = true;
        buildupEvent.logMessage = "Radiation building up";
        StartSessionWithShip(buildupEvent);
        var hazardObject = new GameObject("Radiation");
        hazardObject.SetActive(false);
        var pulse = hazardObject.AddComponent<RadiationPulseOrbitEffect>();
        pulse.effectType = OrbitEffectFlag.RadiationPulse;
        // With a pause of 1 and a buildup of 5, the first 30 frames must leave the log unchanged.
        // After 40 more frames the pulse must be in its buildup state with exactly one new line.
        pulse.pulsePause = 1f;
        pulse.pulseBuildup = 5f;
        hazardObject.SetActive(true);
        // Counting entries here excludes anything that the session setup logged.
        int before = ShipLogUtilities.Entries.Count;

        Engine.RunFrames(30);
        Assert.Equal(before, ShipLogUtilities.Entries.Count);
        Engine.RunFrames(40);
        Assert.Equal(RadiationPulseOrbitEffect.PulseState.Buildup, pulse._state);
        Assert.Equal(new[] { "Radiation building up" }, ShipLogUtilities.Entries.GetRange(before, ShipLogUtilities.Entries.Count - before));
    }

    // Job 25: a swarm keeps flying its drones after it has thought (its think empties the
    // formation list).
    [Fact]
    public void ASwarmFliesItsDronesAfterItsFirstThink()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var prefabs = new GameObject("Prefabs");
        // The prefab parent is inactive, so the drone template never starts on its own.
        prefabs.SetActive(false);
        var droneObject = new GameObject("SWARM-DRONE-4");
        droneObject.transform.SetParent(prefabs.transform);
        droneObject.AddComponent<PhotonView>();
        var drone = droneObject.AddComponent<EvaShooter>();
        drone._rigidbody = droneObject.AddComponent<Rigidbody>();
        drone._evaShootingController = droneObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.EVAShootingController>();
        // The drone is registered as an asset, so droneRef (whose guid is parsed from the same
        // text as the drone's name) has an asset to refer to.
        Assert.True(ScriptableObject.CreateInstance<ResourceAssets.CloneStarObjectContainer>().TryRegisterAsset(drone));

        var swarmObject = new GameObject("Swarm");
        swarmObject.SetActive(false);
        swarmObject.AddComponent<PhotonView>().ViewID = 14001;
        swarmObject.AddComponent<Rigidbody>();
        var swarm = swarmObject.AddComponent<Swarm>();
        swarmObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var controller = swarmObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.SwarmController>();
        controller.InitialDroneCount = 2;
        controller.droneSpeed = 50f;
        controller.droneRef = new ResourceAssets.CloneStarObjectRef { guid = GUIDUnion.Parse("SWARM-DRONE-4") };
        swarmObject.SetActive(true);
        Engine.RunFrames(3);
        // Three frames are enough for the controller to create its InitialDroneCount of 2 drones.
        Assert.Equal(2, swarm.Drones.Count);

        foreach (var flying in swarm.Drones)
        {
            // Velocities are zeroed so that the single direct FixedUpdate alone sets their speed.
            flying.Velocity = Vector3.zero;
        }
        controller.FixedUpdate();
        foreach (var flying in swarm.Drones)
        {
            // Each drone gets droneSpeed times fixedDeltaTime. At a 0.02 s step that is 50 × 0.02
            // = 1, checked to 3 decimals.
            Assert.Equal(50f * Time.fixedDeltaTime, flying.Velocity.magnitude, 3);
        }
    }

    // Job 25: a swarm's remote copy takes the sector the master's copy sends with its sync.
    [Fact]
    public void ARemoteSwarmTakesTheSectorTheMasterSends()
    {
        Engine.Reset();
        // The game mode controller holds both sectors, and the reading side must resolve the
        // sector against this list.
        var sectors = new[] { new GameSessionSector("Belt", 0), new GameSessionSector("Rift", 1) };
        new GameObject("GameMode").AddComponent<GameModeController>().sectors = sectors;
        Swarm MakeSwarm(string name)
        {
            var swarmObject = new GameObject(name);
            swarmObject.SetActive(false);
            swarmObject.AddComponent<PhotonView>();
            return swarmObject.AddComponent<Swarm>();
        }
        var swarm = MakeSwarm("Swarm");
        var remote = MakeSwarm("Remote swarm");
        swarm.Sector = sectors[1];

        // A writing stream records the master copy's state, and its bytes then feed a reading
        // stream for the remote copy.
        var written = new PhotonStream(true, null);
        swarm.OnPhotonSerializeView(written, default);
        remote.OnPhotonSerializeView(new PhotonStream(false, written.ToArray()), default);
        // Assert.Same requires the very instance from the sectors array, not an equal new object.
        Assert.Same(sectors[1], remote.Sector);
    }

    // Job 39: a scanning enemy in range of the crew's ship (in a loaded session) is listed among
    // the enemies scanning it, once, and taken off the list when the ship is out of its range.
    [Fact]
    public void AScanningEnemyInRangeScansTheCrewsShipUntilItIsOutOfRange()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        host.AddComponent<GameSessionManager>().GameSession = new GameSession();
        // The session is hosted and given two frames to load, because the scan is tested inside a
        // loaded session.
        GameSessionLoadPromise.HostGameSession(null);
        Engine.RunFrames(2);
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>().ViewID = 14101;
        shipObject.AddComponent<PlayerControlledShip>();
        var shipScan = shipObject.AddComponent<SYSALIN.Ship.Scanning.EnemyScanComponent>();
        var scannerObject = new GameObject("Scanner");
        // The scanner starts 1000 m from the ship along z, which must be within its scan range.
        scannerObject.transform.position = new Vector3(0, 0, 1000);
        scannerObject.AddComponent<PhotonView>().ViewID = 14102;
        var scanner = scannerObject.AddComponent<SpaceCraft>();
        scannerObject.AddComponent<SYSALIN.Ship.Scanning.EnemyScanComponent>();
        scannerObject.AddComponent<Rigidbody>();
        scannerObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        scannerObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ScanningEnemyController>();
        int updates = 0;
        // Counting ScansUpdated lets the test require that the scanner is added once and not on
        // every frame.
        shipScan.ScansUpdated += () => updates++;

        Engine.RunFrames(5);
        Assert.Equal(new SYSALIN.Space.SpaceObjects.ISpaceCraft[] { scanner }, shipScan.EnemiesScanning);
        Assert.Equal(1, updates);
        // Moving the scanner to 30000 m must take it out of range and empty the list within two
        // frames.
        scannerObject.transform.position = new Vector3(0, 0, 30000);
        Engine.RunFrames(2);
        Assert.Empty(shipScan.EnemiesScanning);
        // Unloading the session scene keeps it from carrying into later tests.
        GameSessionLoadPromise.UnloadGameSessionScene();
    }

    // Job 27: a crewman who leaves the ship (its EVA check sees them off the ship's platform)
    // has left the ship's space and puts the jetpack on; boarding again takes it off.
    [Fact]
    public void ACrewmanLeavingTheShipPutsTheJetpackOnAndTakesItOffAboard()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var buses = new GameObject("Buses");
        buses.AddComponent<SYSALIN.Network.ModelEventBus>();
        buses.AddComponent<SYSALIN.Client.ViewEventBus>();
        var platform = new GameObject("CrewShip").AddComponent<SYSALIN.Game.GamePlatform>();
        // The platform is stored in the shared game database, which is why the test sets it back
        // to null at the end.
        GameDatabase.I.platformDefinition.gamePlatform = platform;
        var prefab = MakeCrewman();
        var hud = new GameObject("Hud").AddComponent<SYSALIN.Game.Player.LocalPlayerHudReference>();
        hud.OxygenCanvasParent = hud.gameObject.AddComponent<Canvas>();
        prefab._hudReference = hud;
        var eva = prefab.gameObject.AddComponent<SYSALIN.Client.Player.Interactions.EvaHandler>();
        // The EVA handler gets FMOD event references for its oxygen alarm and its
        // too-far-from-ship alarm.
        eva._oxygenAlarmStartSfx = new FMODUnity.EventReference { Path = "event:/SFX/OxygenAlarm" };
        eva._tooFarFromShipAlarmStartSfx = new FMODUnity.EventReference { Path = "event:/SFX/TooFarAlarm" };
        new GameObject("Gameplay").AddComponent<SYSALIN.Game.GameplayManager>().currentShip = platform.gameObject.AddComponent<PlayerShip>();
        var jetpack = new GameObject("Jetpack");
        jetpack.transform.SetParent(prefab.transform);
        jetpack.AddComponent<Animator>();
        var equipper = jetpack.AddComponent<SYSALIN.Game.Player.PlayerJetpackEquipper>();
        equipper.localJetpackContainer = jetpack;
        // One object serves as both the local and the remote jetpack container.
        equipper.remoteJetpackContainer = jetpack;
        equipper.dustMoteEffects = new GameObject("Dust");
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = prefab.gameObject;
        var crewman = PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity).GetComponent<SYSALIN.Game.Player.LocalPlayer>();
        // Parenting the spawned crewman under the platform puts them aboard, and clearing the
        // parent later takes them off it.
        crewman.transform.SetParent(platform.transform);
        Engine.RunFrames(3);
        Assert.False(crewman.JetpackEquipped);

        crewman.transform.SetParent(null);
        Engine.RunFrames(2);
        // Two frames after leaving the platform the jetpack must be on, and two frames after
        // returning it must be off.
        Assert.True(crewman.JetpackEquipped);
        crewman.transform.SetParent(platform.transform);
        Engine.RunFrames(2);
        Assert.False(crewman.JetpackEquipped);
        GameDatabase.I.platformDefinition.gamePlatform = null;
    }

    // Job 36: a scenario's message starts its speaker line with the speaker's portrait (its
    // place in the portrait table) for the subtitle display; a portrait the table lacks shows the
    // default.
    [Fact]
    public void AScenarioMessageSpeaksItsLineWithTheSpeakersPortrait()
    {
        Engine.Reset();
        var captain = ScriptableObject.CreateInstance<CharacterPortrait>();
        var table = ScriptableObject.CreateInstance<CharacterPortraitTable>();
        // The captain sits at index 1 of the table, which is the portrait number the message must
        // report.
        table.characterPortraits = new System.Collections.Generic.List<CharacterPortrait>
        {
            ScriptableObject.CreateInstance<CharacterPortrait>(),
            captain,
        };
        CharacterPortraitTable.Current = table;
        var spoken = new System.Collections.Generic.List<(string, short)>();
        // The listener records each voice key together with the portrait number passed to
        // OnVoiceStarted.
        System.Action<string, short> listener = (key, portrait) => spoken.Add((key, portrait));
        VoiceEvents.OnVoiceStarted += listener;
        try
        {
            new SYSALIN.Game.Scenarios.Actions.ShowMessage { CharacterPortrait = captain, Sound = "VO_Captain_Welcome" }.Invoke(null);
            // A portrait that is not in the table must report CharacterPortrait.DEFAULT.
            new SYSALIN.Game.Scenarios.Actions.ShowMessage { CharacterPortrait = ScriptableObject.CreateInstance<CharacterPortrait>(), Sound = "VO_Stranger" }.Invoke(null);
            Assert.Equal(new[] { ("VO_Captain_Welcome", (short)1), ("VO_Stranger", CharacterPortrait.DEFAULT) }, spoken);
        }
        finally
        {
            // The finally block removes the listener and clears the static current table even when
            // an assert fails.
            VoiceEvents.OnVoiceStarted -= listener;
            CharacterPortraitTable.Current = null;
        }
    }
}
