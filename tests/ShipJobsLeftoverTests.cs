/*
 * Builds small scenes of ship parts in the engine and drives each through one gameplay job from
 * its entry point, asserting the outcome after a set number of frames. Every test starts with
 * Engine.Reset, and all but the atmosphere test join an offline room before any PhotonView is
 * made; views that need one get a fixed ViewID, distinct within the file. Objects are mostly built
 * inactive, wired field by field, then activated, so Unity runs each component's Awake and
 * OnEnable with every reference already in place. Two static helpers parent new objects and give a
 * drain a one-reactor power system. The Engine collection keeps these tests from running alongside
 * the other engine-backed classes, since all of them share engine and session state.
 */
using Gameplay.Atmosphere;
using Gameplay.Power;
using Gameplay.Ship;
using Gameplay.Ship.VoidJump;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.Shield;
using SYSALIN.Ship.Shield;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs of the ship and space part (sysalin-ship-space-game) that the earlier ship tests left
/// untested, each from its entry.
/// </summary>
[Collection("Engine")]
public class ShipJobsLeftoverTests
{
    /// <summary>
    /// Creates a named object under the parent; SetParent keeps the world position, so the new
    /// object stays at the world origin wherever the parent lies.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// The ship's power system with one reactor, feeding the drain given, switched on.
    /// </summary>
    static void PowerOn(PowerDrain drain)
    {
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectToSystem(system);
        // The chain runs reactor, system, conduit, drain: the drain connects to the propagator,
        // never to the system directly.
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        drain.ConnectToPowerSystem(propagator);
        // The whole system is switched on first, and only then does the drain ask for its own
        // power state.
        system.RequestPowerChange(true);
        drain.RequestSetPowerState(true);
    }

    // Job 3: the pilot fires a charged thruster booster; the engine is boosted for the booster's
    // duration and the booster then cools down.
    [Fact]
    public void FiringAChargedThrusterBoosterBoostsTheEngineForItsDuration()
    {
        // Reset first, so nothing built by an earlier test in the collection is still in the
        // scene.
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var viewBus = new GameObject("ViewEventBus").AddComponent<SYSALIN.Client.ViewEventBus>();
        var shipObject = new GameObject("Ship");
        // The ship stays inactive until every part is attached, so Unity defers each component's
        // Awake and OnEnable until the ship is activated below.
        shipObject.SetActive(false);
        shipObject.tag = SYSALIN.Tags.SHIP_TAG_NAME;
        shipObject.AddComponent<PhotonView>().ViewID = 11001;
        // The jump system is given the ship's own view by assignment.
        shipObject.AddComponent<VoidJumpSystem>().photonView = shipObject.GetComponent<PhotonView>();
        var engineObject = Child(shipObject, "Engine");
        // No field ties the booster controller to this engine; they share only the ship hierarchy,
        // the ship's tag and this engine tag.
        engineObject.tag = "Player Engine";
        engineObject.AddComponent<NetControllableShip>();
        var engine = engineObject.AddComponent<ShipEngine>();
        engine.PowerDrain = engineObject.AddComponent<PowerDrain>();
        var cellObject = Child(shipObject, "BoosterCell");
        // The booster cell's Cell points at a Room on the same object.
        cellObject.AddComponent<Cell>().room = cellObject.AddComponent<Room>();
        var controllerObject = Child(cellObject, "Boosters");
        controllerObject.AddComponent<PhotonView>().ViewID = 11002;
        controllerObject.AddComponent<ThrusterBoosterController>();
        controllerObject.AddComponent<ThrusterBoosterControllerPun>();
        var boosterObject = Child(controllerObject, "Booster");
        var booster = boosterObject.AddComponent<ThrusterBooster>();
        booster.localPowerDrain = boosterObject.AddComponent<PowerDrain>();
        booster.Lever = boosterObject.AddComponent<Lever>();
        booster.Diode = boosterObject.AddComponent<Diode>();
        // Charge time and cooldown are both 0.5 s; the 40 frames run after charging starts are
        // expected to cover the charge time.
        booster.TotalChargeTimeSeconds = 0.5f;
        booster.CooldownSeconds = new ModifiableFloat(0.5f);
        shipObject.SetActive(true);
        // Two frames let every component finish start-up before power arrives.
        Engine.RunFrames(2);
        PowerOn(booster.localPowerDrain);
        // Charging is asked for directly on the booster, not through its lever.
        booster.SendChargeState(true);
        Engine.RunFrames(40);
        Assert.Equal(ThrusterBoosterState.Charged, booster.State);

        // Duration is set after charging and before the press, so the discharge that follows uses
        // this 1 s value.
        booster.Duration = new ModifiableFloat(1f);
        // The press goes through the view event bus, the pilot's input path, not through a direct
        // call on the booster.
        viewBus.OnThrusterBoostActivatePressed.Publish();
        Engine.RunFrames(5);
        Assert.Equal(ThrusterBoosterState.Discharging, booster.State);
        Assert.Equal(1f, engine.SpeedBoost);
        
        // 70 frames are expected to outlast the 1 s discharge but not the 0.5 s cooldown after it,
        // so the boost is back to 0 while the booster still reads Cooldown.
        Engine.RunFrames(70);
        Assert.Equal(0f, engine.SpeedBoost);
        Assert.Equal(ThrusterBoosterState.Cooldown, booster.State);
    }

    // Job 6: the crew turns the shield's counter-clockwise switch on; the master's ruling reaches
    // the module, which then supplies the counter-clockwise side. Turning the switch off again is
    // ruled through as well and clears the direction, so the switch can be turned on once more.
    [Fact]
    public void TurningTheShieldSwitchOnDirectsTheModulesShield()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var moduleObject = new GameObject("ShieldModule");
        // Built inactive so the controller type below is set before the module starts.
        moduleObject.SetActive(false);
        moduleObject.AddComponent<PhotonView>().ViewID = 11101;
        var module = moduleObject.AddComponent<ShieldModule>();
        module.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        module.shieldConfig = moduleObject.AddComponent<ShieldComponent>();
        module.shieldConfig.ShieldControllerType = ShieldComponent.ControllerType.DirectionalShield;
        moduleObject.SetActive(true);
        // No power system is built here: the switch ruling and the shield direction are checked on
        // an unpowered module.
        Engine.RunFrames(2);

        module.ActivateShieldToCounterClockwise(true);
        // One frame is given for the ruling to come back to the module.
        Engine.RunFrames(1);
        // The module's own flag and the shield component's selection are checked together after
        // each ruling, since both have to change.
        Assert.True(module.IsCounterClockwise.Value);
        Assert.True(module.shieldConfig.CounterClockwiseSelected);
        Assert.Equal(ShieldDirection.CounterClockwise, module.GetModuleShieldDirection());

        module.ActivateShieldToCounterClockwise(false);
        Engine.RunFrames(1);
        Assert.False(module.IsCounterClockwise.Value);
        Assert.False(module.shieldConfig.CounterClockwiseSelected);
    }

    // Job 25: a proximity mine set on a ship homes in, explodes once within its blast distance,
    // hurting the ship, and is spent.
    [Fact]
    public void AProximityMineExplodesOnceNearItsTargetAndIsSpent()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        // The mine stays at the origin, so the ship is 10 units away: inside the 20-unit explode
        // distance and the 50-unit blast radius.
        shipObject.transform.position = new Vector3(0, 0, 10);
        shipObject.AddComponent<PhotonView>().ViewID = 11201;
        var ship = shipObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        // Ship and mine are given different factions, 2 and 3.
        ship.faction = 2;
        ship.MaxHitPoints = new ModifiableFloat(300f);
        var mineObject = new GameObject("Mine");
        mineObject.SetActive(false);
        mineObject.AddComponent<PhotonView>().ViewID = 11202;
        mineObject.AddComponent<SYSALIN.Space.SpaceCraft>().faction = 3;
        var mine = mineObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ProximityMineController>();
        mine.explosionDamage = 100f;
        mine.blastRadius = 50f;
        mine.distanceToTargetToExplode = 20f;
        // With a 10 s timer after lock-on, an explosion within the 10 frames run below is expected
        // to come from the 10-unit distance being under 20, not from the timer.
        mine.explosionTimerAfterTargetFound = 10f;
        mine.startingSpeed = 5f;
        // A bare DamageType asset gives the explosion a damage type to carry.
        mine.DamageType = ScriptableObject.CreateInstance<Gameplay.Damage.DamageType>();
        // The mine's driver, as its prefab holds it.
        mineObject.AddComponent<Rigidbody>();
        mineObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        mineObject.SetActive(true);
        Engine.RunFrames(2);

        mine.ForceTarget(ship);
        Engine.RunFrames(10);
        // Unity's overloaded equality reports a destroyed component as null, which is how the
        // spent mine is seen; Assert.Null would only see the live C# reference.
        Assert.True(mine == null);
        // Expected hit points are 300 − 100 × (1 − 10/50) = 300 − 80 = 220, full damage scaled
        // down linearly by distance over the blast radius; the last argument allows one decimal
        // place.
        Assert.Equal(300f - 100f * (1f - 10f / 50f), ship.HitPoints, 1);
    }

    // Job 25: a mine that locks on long after it was laid starts homing at its starting speed
    // and speeds up over its ramp time from the lock-on.
    [Fact]
    public void AProximityMineRampsItsSpeedFromLockOn()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        // At 1000 units the ship is far beyond the 20-unit explode distance, so the mine keeps
        // homing for the whole test.
        shipObject.transform.position = new Vector3(0, 0, 1000);
        shipObject.AddComponent<PhotonView>().ViewID = 11203;
        var ship = shipObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        var mineObject = new GameObject("Mine");
        mineObject.SetActive(false);
        mineObject.AddComponent<PhotonView>().ViewID = 11204;
        mineObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        var mine = mineObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ProximityMineController>();
        mine.explosionTimerAfterTargetFound = 60f;
        mine.distanceToTargetToExplode = 20f;
        mine.rampSpeed = true;
        mine.startingSpeed = 5f;
        mine.maxSpeed = 50f;
        mine.speedRampTime = 2f;
        // A linear 0 to 1 curve makes the ramp proportional to time since lock-on.
        mine.speedRampCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        mineObject.AddComponent<Rigidbody>();
        mineObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        mineObject.SetActive(true);
        // Frames run until the engine clock passes 5 s; as 5 s is longer than the 2 s ramp, a ramp
        // timed from laying would already read 50, so the 5 to 10 range below holds only if it is
        // timed from lock-on.
        while (Time.time < 5f)
            Engine.RunFrame();

        mine.ForceTarget(ship);
        Engine.RunFrames(2);
        // The current speed field is read directly, two frames after lock-on.
        Assert.InRange(mine._currentSpeed, 5f, 10f);
        float lockOn = Time.time;
        // 2.5 s leaves half a second past the 2 s ramp, by which time the speed should sit at the
        // 50 maximum.
        while (Time.time < lockOn + 2.5f)
            Engine.RunFrame();
        Assert.Equal(50f, mine._currentSpeed, 1);
    }

    // Job 36: a scenario's atmosphere action warms the ship's rooms while the crew is in a session
    // sector, and does nothing outside one.
    [Fact]
    public void AnAtmosphereActionChangesTheShipsAirOnlyInASessionSector()
    {
        // No offline room is joined: nothing in this scene carries a PhotonView.
        Engine.Reset();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        var rooms = shipObject.AddComponent<RoomCollection>();
        var atmosphere = shipObject.AddComponent<Atmosphere>();
        // RoomAtmospheres gets an empty dictionary before start-up fills it.
        atmosphere.RoomAtmospheres = new SYSALIN.Ship.DictionarySerializable<Room, AtmosphereValues>();
        var room = Child(shipObject, "Bridge").AddComponent<Room>();
        shipObject.SetActive(true);
        Engine.RunFrames(1);
        // The room finds the collection on its parent during activation; the later values depend
        // on that link.
        Assert.Same(rooms, room.RoomCollection);
        // Values are keyed by room; 290 is the starting temperature.
        atmosphere.SetAtmosphereValues(room, new AtmosphereValues { Temperature = 290f, Pressure = 101325f });
        var action = new SYSALIN.Game.Scenarios.Actions.AtmosphereAction { targetValue = 5f };

        // A default context has no session sector, so the action leaves 290 untouched.
        action.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
        Assert.Equal(290f, atmosphere.Temperature, 3);
        // With a sector in the context the 5 target is applied as a rise: 290 + 5 = 295.
        action.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext("heat", "time", null, null, new GameSessionSector("Sun", 0)));
        Assert.Equal(295f, atmosphere.Temperature, 3);
    }

    // Job 29: a mission to pull the void drive's levers, started by a scenario, is met once the
    // crew has pulled both levers, not after the first, and no longer when one is let go.
    [Fact]
    public void APullEngineLeversObjectiveIsMetWhileBothLeversArePulled()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>().ViewID = 11301;
        shipObject.AddComponent<VoidJumpSystem>().photonView = shipObject.GetComponent<PhotonView>();
        var levers = new System.Collections.Generic.List<Lever>
        {
            Child(shipObject, "LeverA").AddComponent<Lever>(),
            Child(shipObject, "LeverB").AddComponent<Lever>(),
        };
        // Both levers get a 0.9 trigger threshold; ChangeState(Lever.STEP_COUNT) pulls a lever
        // fully and ChangeState(0) lets it go.
        levers.ForEach(lever => lever.triggerThreshold = 0.9f);
        var managerObject = new GameObject("Missions");
        managerObject.AddComponent<PhotonView>().ViewID = 11302;
        managerObject.AddComponent<SYSALIN.Game.Missions.MissionManager>();
        var data = ScriptableObject.CreateInstance<MissionData>();
        // The objective is handed the two levers directly through its lever list.
        var pull = new SYSALIN.Game.Missions.PullEngineLevers(true) { _levers = levers };
        data.MissionBehaviours = new System.Collections.Generic.List<SYSALIN.Game.Missions.MissionBehaviour> { pull };
        // One frame lets the mission manager start before the scenario action runs.
        Engine.RunFrames(1);

        new SYSALIN.Game.Scenarios.ActionActivateMission { mission = data }.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
        Engine.RunFrames(2);
        // Markers on the first lever show the mission has taken up its levers.
        Assert.True(levers[0].ShowMarkers);
        levers[0].ChangeState(Lever.STEP_COUNT);
        Engine.RunFrames(2);
        // One pulled lever alone does not meet it.
        Assert.False(pull.IsMet);
        levers[1].ChangeState(Lever.STEP_COUNT);
        Engine.RunFrames(2);
        Assert.True(pull.IsMet);
        // Letting either lever go unmeets it again: IsMet follows the levers' current state and
        // does not latch.
        levers[0].ChangeState(0);
        Engine.RunFrames(2);
        Assert.False(pull.IsMet);
    }

    // Job 38: an NPC ship told to seek a point ahead flies straight at it, away from the world's
    // origin (it circled the origin before), and stops once there.
    [Fact]
    public void AnNpcShipSeekingAPointFliesStraightToItAndStops()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("NumberUtil").AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NumberUtil>();
        var npcObject = new GameObject("Raider");
        npcObject.SetActive(false);
        // Starting 50 units from the origin on x, so any path that bends around the origin would
        // shift x.
        npcObject.transform.position = new Vector3(50, 0, 0);
        npcObject.AddComponent<PhotonView>().ViewID = 11401;
        npcObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        npcObject.AddComponent<BoxCollider>();
        npcObject.AddComponent<Rigidbody>();
        var mover = npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        mover.speed = 20f;
        npcObject.SetActive(true);
        Engine.RunFrames(1);

        // The goal lies 60 units straight ahead in +z, with the same x.
        var goal = new Vector3(50, 0, 60);
        mover.Seek(goal, 20f, true);
        Engine.RunFrames(60);
        // After 60 frames the ship is under way but not yet there: z between 10 and 59, x still 50
        // to one decimal.
        Assert.InRange(npcObject.transform.position.z, 10f, 59f);
        Assert.Equal(50f, npcObject.transform.position.x, 1);

        // Arrived: the ship coasts to a stop.
        mover.Seek(npcObject.transform.position, 20f, true);
        // After 150 frames seeking its own position, velocity is checked for exactly zero, not
        // merely small.
        Engine.RunFrames(150);
        Assert.Equal(Vector3.zero, npcObject.GetComponent<Rigidbody>().velocity);
    }

    // Job 38: an NPC ship whose goal lies at 180 degrees of yaw flies with the mover's quarter
    // turn about world up applied to its velocity.
    [Fact]
    public void AnNpcShipWithItsGoalAt180DegreesYawFliesTheTurnedVelocity()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("NumberUtil").AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NumberUtil>();
        var npcObject = new GameObject("Raider");
        npcObject.SetActive(false);
        npcObject.transform.position = new Vector3(50, 0, 0);
        // The ship faces −x before start-up.
        npcObject.transform.rotation = Quaternion.LookRotation(Vector3.left);
        npcObject.AddComponent<PhotonView>().ViewID = 11402;
        npcObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        npcObject.AddComponent<BoxCollider>();
        npcObject.AddComponent<Rigidbody>();
        var mover = npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        mover.speed = 20f;
        npcObject.SetActive(true);
        Engine.RunFrames(1);

        // Moving left at speed 20 is (−20, 0, 0); a quarter turn about world up in Unity's
        // left-handed axes takes −x to +z, giving (0, 0, 20) as asserted.
        mover.Slide_SetMoveDirection(Vector3.left);
        Engine.RunFrames(1);
        var velocity = npcObject.GetComponent<Rigidbody>().velocity;
        Assert.Equal(0f, velocity.x, 1);
        Assert.Equal(20f, velocity.z, 1);
    }

    // Job 31: an active classifier whose condition watches for a failed objective runs its
    // actions when the scenario abandons the objective, and not on another state change.
    [Fact]
    public void AClassifierRunsItsActionsWhenItsObjectiveConditionTurnsTrue()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The hints controller is what DisableHints acts on; its ForceDisableHints flag is the
        // visible outcome.
        var hints = new GameObject("Hints").AddComponent<HintsController>();
        var data = ScriptableObject.CreateInstance<ObjectiveData>();
        // The objective is tied to the ObjectiveData asset that the state actions name, and starts
        // Ongoing in one sector.
        var objective = new Objective { Asset = data, State = ObjectiveState.Ongoing, ObjectiveSectors = new System.Collections.Generic.List<GameSessionSector> { new GameSessionSector("Staging", 0) } };
        // The session is shared, so the objective is removed again in the finally block.
        var session = CrewGame.Instance.Session;
        session.Objectives.Add(objective);
        var owner = ScriptableObject.CreateInstance<ClassifierData>();
        owner.classifierId = "hints-off";
        var classifier = new Classifier
        {
            Id = "hints-off",
            ClassifierOwner = owner,
            TriggerCondition = new SYSALIN.Game.Scenarios.Conditions.ObjectiveStateChanged(null, ObjectiveStateFilter.Failed) { classifierOwner = owner },
            Actions = new AbstractScenarioClassifierAction[] { new DisableHints { disableHints = true } },
        };
        // Owner and classifier point at each other, and the condition holds the same owner.
        owner.classifier = classifier;
        var beacon = new GameObject("Beacon");
        beacon.SetActive(false);
        beacon.AddComponent<PhotonView>();
        var beaconCraft = beacon.AddComponent<SYSALIN.Space.SpaceCraft>();
        beacon.SetActive(true);
        // The context carries the beacon's SpaceCraft as its fourth argument.
        var context = new Classifier.ClassifierContext("outcome", "condition", null, beaconCraft, null);
        try
        {
            // Validated and activated before any state change; the finally block deactivates it so
            // it does not outlive this test.
            classifier.Validate();
            classifier.Activate();
            // Waiting is a state change that does not pass the Failed filter, so nothing runs.
            new SetObjectiveState(data, ObjectiveState.Waiting).Invoke(context);
            Assert.False(hints.ForceDisableHints);
            Assert.False(classifier.HasBeenInvoked);

            // Abandoned does pass it: the action disables hints and the classifier is marked
            // invoked.
            new SetObjectiveState(data, ObjectiveState.Abandoned).Invoke(context);
            Assert.True(hints.ForceDisableHints);
            Assert.True(classifier.HasBeenInvoked);
        }
        finally
        {
            classifier.Deactivate();
            session.Objectives.Remove(objective);
        }
    }
}
