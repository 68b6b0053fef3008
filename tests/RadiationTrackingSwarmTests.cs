/*
 * Tests for the crew ship's radiation pulse, a mission wait timer, ship tracking, swarm
 * interception of a crewman outside the ship, drone aiming and the incoming-mine warning. Each
 * test resets the shared engine, usually joins an offline Photon room, builds its scene from bare
 * GameObjects with components wired by hand, then advances time with Engine.RunFrames and asserts
 * on component state. MakeCrewman's object is placed in the Photon prefab pool's resource cache
 * under "Crewman", so PhotonNetwork.Instantiate clones it. Objects are often created inactive and
 * switched on only after their fields are set, so their start-up code sees the configured values.
 */
using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.Game;
using SYSALIN.Game.Missions;
using SYSALIN.Game.OrbitEffect;
using SYSALIN.Ship.Status;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Ship, space and game jobs 21-40 (sysalin-ship-space-game) that the earlier late tests left:
/// combat objectives (30), the swarm's joins (25), tracking (39) and the radiation pulse (40).
/// </summary>
[Collection("Engine")]
public class RadiationTrackingSwarmTests
{
    /// <summary>
    /// Builds a player object with the locomotion, health, inventory, input, attribute and animator
    /// components it depends on. The result is used as a prefab template, not as the player itself.
    /// </summary>
    private static SYSALIN.Game.Player.LocalPlayer MakeCrewman()
    {
        var crewman = new GameObject("Crewman");
        // Left inactive so the template's own components do not start. The copy made by
        // PhotonNetwork.Instantiate is the one the tests use.
        crewman.SetActive(false);
        crewman.AddComponent<PhotonView>();
        var locomotion = crewman.AddComponent<CustomCharacterLocomotion>();
        crewman.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        crewman.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        crewman.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(crewman.transform);
        // A 100-point Health attribute. The swarm test checks HitPoints against this starting
        // value to see that damage landed.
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
    /// A session with its client game, the local crewman and the crew's ship.
    /// </summary>
    private static PlayerControlledShip StartSessionWithShip()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = MakeCrewman().gameObject;
        PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity);
        var gameObject = new GameObject("ClientGame");
        gameObject.AddComponent<PhotonView>();
        gameObject.AddComponent<SYSALIN.Game.ClientGame>();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        // Two frames let the newly added components run their start-up code before the caller
        // builds on the ship.
        Engine.RunFrames(2);
        return ship;
    }

    // Job 40: a radiation pulse irradiates the crew's ship: after its pause the irradiation
    // builds up to full, holds while damaging, falls back to none and pauses again.
    [Fact]
    public void ARadiationPulseBuildsTheShipsIrradiationUpHoldsItAndLetsItFall()
    {
        var ship = StartSessionWithShip();
        var hazardObject = new GameObject("Radiation");
        // Inactive until the four timings are set, so the pulse starts its cycle with these
        // values.
        hazardObject.SetActive(false);
        var pulse = hazardObject.AddComponent<RadiationPulseOrbitEffect>();
        pulse.effectType = OrbitEffectFlag.RadiationPulse;
        pulse.pulsePause = 1f;
        pulse.pulseBuildup = 2f;
        pulse.pulseDuration = 2f;
        pulse.pulseBuilddown = 2f;
        hazardObject.SetActive(true);
        var irradiation = ship.shipstatusPub.Irradiation;
        // The pulse's activation has already flagged the ship's orbit effect handler, before any
        // frame runs.
        Assert.True(ship.GetComponent<OrbitEffectHandler>().effectType.HasFlag(OrbitEffectFlag.RadiationPulse));

        // 120 frames is read as 2 s: 1 s of pause plus 1 s of the 2 s buildup, so irradiation is
        // about 0.5.
        Engine.RunFrames(60 + 60);
        Assert.Equal(RadiationPulseOrbitEffect.PulseState.Buildup, pulse._state);
        Assert.InRange(irradiation.Value, 0.4, 0.6);
        // 3.1 s in total: buildup ended at 3 s, so the pulse is damaging at full irradiation.
        Engine.RunFrames(66);
        Assert.Equal(RadiationPulseOrbitEffect.PulseState.Damaging, pulse._state);
        Assert.InRange(irradiation.Value, 0.99, 1.0);
        // 6.1 s: damaging ran from 3 s to 5 s, so builddown is 1.1 s into 2 s, giving about 1 -
        // 0.55 = 0.45.
        Engine.RunFrames(180);
        Assert.Equal(RadiationPulseOrbitEffect.PulseState.Builddown, pulse._state);
        Assert.InRange(irradiation.Value, 0.4, 0.6);
        // 7.2 s: builddown ended at 7 s, so the pulse is back in its pause with irradiation near
        // zero.
        Engine.RunFrames(66);
        Assert.Equal(RadiationPulseOrbitEffect.PulseState.Pause, pulse._state);
        Assert.InRange(irradiation.Value, 0.0, 0.01);
        // What the publishing status writes must be what the subscribing status reads.
        Assert.Equal(irradiation.Value, ship.shipstatusSub.Irradiation.Value);
    }

    // Job 30: a mission's wait objective counts down in the loaded sector: its last seconds are
    // told as the timer's interaction events, and it completes the mission once its time is up.
    [Fact]
    public void AWaitObjectiveCountsItsLastSecondsAndCompletesWhenItsTimeIsUp()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var managerObject = new GameObject("Missions");
        managerObject.AddComponent<PhotonView>();
        var manager = managerObject.AddComponent<MissionManager>();
        new GameObject("LevelManager").AddComponent<LevelManager>().StartLevel();
        var sector = new GameSessionSector("Wreck", 1) { PlacedSector = new GameObject("Wreck").AddComponent<PlacedSector>() };
        SYSALIN.Game.Scenarios.GameSessionSectorManager.Instance.CurrentSector = sector;
        var data = ScriptableObject.CreateInstance<MissionData>();
        // A 12-second downward count whose end puts the mission in the Completed phase.
        var wait = new WaitDuration { duration = 12, countDirection = WaitDuration.SliderDirection.Down, setsCompletionState = MissionPhase.Completed };
        data.MissionBehaviours = new List<MissionBehaviour> { wait };
        var heard = new List<string>();
        System.Action<string> onNine = heard.Add;
        System.Action<string> onDone = heard.Add;
        // The delegates are kept in locals so the exact same instances are removed in the finally
        // block. The dispatcher is static and would otherwise carry them into later tests.
        GameEventDispatcher.AddListener("MissionTimerNine", onNine);
        GameEventDispatcher.AddListener("MissionTimerComplete", onDone);
        try
        {
            // The scenario action starts the mission through the mission manager in the current
            // sector.
            new SYSALIN.Game.Scenarios.ActionActivateMission { mission = data }.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
            Engine.RunFrames(60 * 2);
            Assert.Equal(MissionPhase.Active, wait.OwnerBehaviourState.Phase);
            Assert.Empty(heard);

            // After 13 s the 12-second wait has run out. Both timer events have fired, in this
            // order and once each.
            Engine.RunFrames(60 * 11);
            Assert.Equal(new[] { "MissionTimerNine", "MissionTimerComplete" }, heard);
            Assert.True(wait.OwnerBehaviourState.Phase.HasFlag(MissionPhase.Completed));
            Assert.Contains(wait.OwnerMission, manager.endedMissions);
        }
        finally
        {
            GameEventDispatcher.RemoveListener("MissionTimerNine", onNine);
            GameEventDispatcher.RemoveListener("MissionTimerComplete", onDone);
            // The sector manager's instance outlives the test, so its current sector is cleared.
            SYSALIN.Game.Scenarios.GameSessionSectorManager.Instance.CurrentSector = null;
        }
    }

    // Job 39: a scout that looks at the crew's ship while a tracker sits on it starts the ship
    // being tracked (once), its hearing reaches the model bus, and the ship stops being tracked
    // when the scout looks away or the tracker is gone.
    [Fact]
    public void AShipCarryingATrackerIsTrackedWhileAScoutLooksAtIt()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var bus = new GameObject("Buses").AddComponent<SYSALIN.Network.ModelEventBus>();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>().ViewID = 12301;
        var tracking = shipObject.AddComponent<SYSALIN.Ship.Tracking.TrackingComponent>();
        var scoutObject = new GameObject("Scout");
        scoutObject.AddComponent<PhotonView>().ViewID = 12302;
        var scout = scoutObject.AddComponent<SpaceCraft>();
        var trackerObject = new GameObject("Tracker");
        trackerObject.AddComponent<PhotonView>().ViewID = 12303;
        var tracker = trackerObject.AddComponent<SYSALIN.Objects.CarryableObject>();
        Engine.RunFrames(2);
        int trackedCount = 0;
        var heard = new List<SYSALIN.Space.SpaceObjects.ISpaceCraft>();
        bus.OnPlayerShipStartedBeingTracked.Subscribe(() => trackedCount++);
        bus.OnSpaceCraftHeardSignature.Subscribe(heard.Add);
        var lookers = new List<bool>();
        // Records every looking change, including repeats and changes that happen while no tracker
        // is attached.
        tracking.SpaceCraftLookingChanged += (craft, looking) => lookers.Add(looking);

        // Looking at the ship without a tracker on it raises the looking event but does not start
        // tracking.
        tracking.SetLooking(scout, true);
        Assert.False(tracking.IsShipBeingTracked);
        tracking.SetLooking(scout, false);

        tracking.AddTracker(tracker);
        tracking.SetLooking(scout, true);
        // A second identical SetLooking still raises the looking event, but the tracking-started
        // bus event fires only once.
        tracking.SetLooking(scout, true);
        Assert.True(tracking.IsShipBeingTracked);
        Assert.Equal(1, trackedCount);
        Assert.Equal(new SpaceCraft[] { scout }, tracker.spaceCraftsLooking);
        tracking.SignatureHeard(scout);
        Assert.Equal(new SYSALIN.Space.SpaceObjects.ISpaceCraft[] { scout }, heard);

        tracking.SetLooking(scout, false);
        Assert.False(tracking.IsShipBeingTracked);
        // Five changes from five SetLooking calls: true and false before the tracker, then true,
        // true and false with it.
        Assert.Equal(new[] { true, false, true, true, false }, lookers);
        tracking.SetLooking(scout, true);
        // Tracking that stopped and starts again raises the bus event anew, so the count reaches
        // 2.
        Assert.Equal(2, trackedCount);
        tracking.RemoveTracker(tracker);
        Assert.False(tracking.IsShipBeingTracked);
        Assert.Empty(tracking.Trackers);
    }

    // Job 25: the host's EVA intercept check sends a registered swarm after a crewman at an
    // airlock: the swarm's drone goes for them and its EVA shooter engages; once the crewman is
    // on the swarm's port side the swarm breaks off and the shooter stands down.
    [Fact]
    public void ASwarmInterceptsACrewmanOutsideTheShipAndBreaksOff()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("Buses").AddComponent<SYSALIN.Network.ModelEventBus>();
        var damageTypes = ScriptableObject.CreateInstance<Gameplay.Damage.DamageTypesTable>();
        damageTypes.DamageTypes = new List<Gameplay.Damage.DamageType> { Gameplay.Damage.DamageType.EVA };
        // The damage table made current holds only the EVA damage type.
        Gameplay.Damage.DamageTypesTable.Current = damageTypes;
        var interceptObject = new GameObject("EVAIntercept");
        interceptObject.SetActive(false);
        // A check every second with a constant chance of 1 at every distance makes the intercept
        // decision certain once a crewman is eligible.
        interceptObject.AddComponent<SYSALIN.Client.EVAInterceptController>().interceptEVAModule = new SYSALIN.Client.Modules.InterceptEVAModule
        {
            checkFrequency = 1f,
            distanceChanceCurve = AnimationCurve.Constant(0f, 1f, 1f),
            farDetectionDistance = 1000,
            gameObject = new GameObject("InterceptModule"),
        };
        interceptObject.SetActive(true);

        var crewmanPrefab = MakeCrewman();
        crewmanPrefab.gameObject.AddComponent<BoxCollider>();
        crewmanPrefab.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        new GameObject("PawnCamera").AddComponent<Camera>().transform.SetParent(crewmanPrefab.transform);
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = crewmanPrefab.gameObject;
        var crewman = PhotonNetwork.Instantiate("Crewman", new Vector3(-50, 0, 0), Quaternion.identity).GetComponent<SYSALIN.Game.Player.Player>();
        var airlock = new GameObject("Airlock").AddComponent<SYSALIN.Game.Player.ShipLocation>();
        airlock.LocationType = SYSALIN.Game.Player.LocationType.Airlock;

        var prefabs = new GameObject("Prefabs");
        // An inactive parent keeps the drone template inactive in the hierarchy, so its components
        // never run on the template.
        prefabs.SetActive(false);
        var droneObject = new GameObject("SWARM-DRONE");
        droneObject.transform.SetParent(prefabs.transform);
        droneObject.AddComponent<PhotonView>();
        var droneBody = droneObject.AddComponent<Rigidbody>();
        var drone = droneObject.AddComponent<EvaShooter>();
        droneObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var shooter = droneObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.EVAShootingController>();
        drone._rigidbody = droneBody;
        drone._evaShootingController = shooter;
        shooter.angle = 360f;
        shooter.startDamage = 10f;
        shooter.damageIncreasePerBurst = 5f;
        // The swarm's droneRef below is parsed from the same string as this drone's object name.
        Assert.True(ScriptableObject.CreateInstance<ResourceAssets.CloneStarObjectContainer>().TryRegisterAsset(drone));

        var swarmObject = new GameObject("Swarm");
        swarmObject.SetActive(false);
        swarmObject.AddComponent<PhotonView>().ViewID = 12401;
        swarmObject.AddComponent<Rigidbody>();
        var swarm = swarmObject.AddComponent<Swarm>();
        swarmObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var controller = swarmObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.SwarmController>();
        controller.canEvaTarget = true;
        controller.InitialDroneCount = 1;
        controller.droneRef = new ResourceAssets.CloneStarObjectRef { guid = GUIDUnion.Parse("SWARM-DRONE") };
        swarmObject.SetActive(true);
        Engine.RunFrames(2);
        // One drone spawned from InitialDroneCount; its shooter is the one checked later.
        var swarmShooter = Assert.Single(swarm.Drones).EvaShootingController;

        Engine.RunFrames(90);
        // 90 frames with the crewman away from the airlock give no intercept.
        Assert.Null(controller._interceptPlayer);
        // Calling the trigger by hand with the crewman's collider stands in for physics, which
        // would need a simulation step.
        airlock.OnTriggerEnter(crewman.GetComponent<BoxCollider>());
        Engine.RunFrames(90);
        Assert.Same(crewman, controller._interceptPlayer);
        Assert.Same(swarm.Drones[0], controller._interceptDrone);
        Assert.Same(crewman, swarmShooter._evaTarget);
        Engine.RunFrames(120);
        // Two more seconds of engagement bring health below the attribute's starting 100.
        Assert.True(crewman.GetComponent<CustomCharacterHealth>().HitPoints() < 100f);

        // Moved to the opposite side of the origin from the crewman's starting point at x = -50.
        crewman.transform.position = new Vector3(50, 0, 0);
        Engine.RunFrames(2);
        Assert.Null(controller._interceptPlayer);
        // The value equals startDamage, so standing down leaves the burst damage at its start
        // despite the 5-per-burst increase.
        Assert.Equal(10f, swarmShooter._currentBurstDamage);
    }

    // Job 25: a swarm drone aims its shots at the target ship, not away from it.
    [Fact]
    public void AnEvaDroneAimsItsShotsAtTheTargetShip()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var droneObject = new GameObject("Drone");
        droneObject.SetActive(false);
        droneObject.AddComponent<PhotonView>();
        droneObject.AddComponent<Rigidbody>();
        droneObject.AddComponent<SpaceCraft>();
        var shooter = droneObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.EVAShootingController>();
        droneObject.SetActive(true);
        var shipObject = new GameObject("Player ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        shipObject.transform.position = new Vector3(0, 0, 100);
        Engine.RunFrames(1);

        // Ship at z = 100 and shooter at the origin, so a correct aim vector points mostly along
        // +z.
        var aim = shooter.GetTargetVector(ship, Vector3.zero, 200f, out _);
        // The aim vector's text is the failure message, to show the wrong direction if the test
        // fails.
        Assert.True(aim.z > 0.9f, aim.ToString());
    }

    // Job 25: a mine locking onto the crew's ship warns the crew (its status event writes its log
    // line); a mine locking onto another ship does not.
    [Fact]
    public void AMineLockingOntoTheCrewsShipRaisesTheIncomingMineWarningOnly()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var buses = new GameObject("Buses");
        buses.AddComponent<SYSALIN.Network.ModelEventBus>();
        buses.AddComponent<SYSALIN.Client.ViewEventBus>();
        var shipObject = new GameObject("Player ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 12501;
        shipObject.AddComponent<PlayerControlledShip>();
        var mineEvent = ScriptableObject.CreateInstance<IncomingProximityMineEvent>();
        mineEvent.maxFrequency = 0;
        mineEvent.logEvent = true;
        mineEvent.logMessage = "Mine incoming";
        var collection = ScriptableObject.CreateInstance<ShipStatusEventCollection>();
        collection.EventDefinitions = new AbstractShipStatusEvent[] { mineEvent };
        var controllerObject = new GameObject("Notifications");
        controllerObject.transform.SetParent(shipObject.transform);
        controllerObject.SetActive(false);
        // The notification controller sits under the ship and gets its event collection before it
        // is activated.
        controllerObject.AddComponent<ShipStatusNotificationController>().eventCollection = collection;
        controllerObject.SetActive(true);
        shipObject.SetActive(true);
        var otherObject = new GameObject("Freighter");
        otherObject.AddComponent<PhotonView>().ViewID = 12502;
        var other = otherObject.AddComponent<SpaceCraft>();
        var mineObject = new GameObject("Mine");
        mineObject.SetActive(false);
        mineObject.AddComponent<PhotonView>().ViewID = 12503;
        mineObject.AddComponent<SpaceCraft>();
        var mine = mineObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ProximityMineController>();
        mine.explosionTimerAfterTargetFound = 10f;
        mineObject.AddComponent<Rigidbody>();
        mineObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        mineObject.SetActive(true);
        Engine.RunFrames(2);
        // Counted after setup, so only entries caused by the two ForceTarget calls are compared.
        int before = ShipLogUtilities.Entries.Count;

        // A mine locking onto another craft adds no log entry.
        mine.ForceTarget(other);
        Assert.Equal(before, ShipLogUtilities.Entries.Count);
        // Locking onto the local player's ship adds exactly one entry, carrying the event's
        // logMessage.
        mine.ForceTarget(PlayerControlledShip.LocalPlayerShip);
        Assert.Equal(before + 1, ShipLogUtilities.Entries.Count);
        Assert.Equal("Mine incoming", ShipLogUtilities.Entries[before]);
    }
}
