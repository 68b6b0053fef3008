/*
 * Drives the later ship, space and game features through their entry points inside a simulated
 * engine. Each fact resets the engine, usually joins an offline Photon room, builds its
 * GameObjects and assets by hand, advances frames, and then checks state and raised events. The
 * xUnit collection attribute puts the tests that share the engine into one collection, so xUnit
 * runs them one at a time rather than in parallel against the same global state. The two helpers
 * add their components while the object is inactive, so startup code runs only once the caller has
 * configured everything. Handlers on type-level events are removed again, mostly in finally
 * blocks, so they do not leak into later tests.
 */
using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using SYSALIN.Ship.Status;
using ResourceAssets;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Game.SpaceObjects.Controllers.ReinforcementCalling;
using UnityEngine;
using Xunit;

/// <summary>
/// The later ship, space and game jobs run from their entries: enemy shield generators, the
/// mission runtime, and the rest of jobs 21-40.
/// </summary>
[Collection("Engine")]
public class ShipJobsLateTests
{
    /// <summary>
    /// Builds a craft with a PhotonView on an inactive object, so the SpaceCraft's Awake is
    /// deferred. With active false it stays deferred until the caller sets fields and activates the
    /// object, or it never runs when the craft only serves as a registered prefab.
    /// </summary>
    private static SpaceCraft MakeCraft(string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        // Added before the SpaceCraft, so the view already exists whenever the craft's startup
        // code runs.
        go.AddComponent<PhotonView>();
        var craft = go.AddComponent<SpaceCraft>();
        if (active)
        {
            go.SetActive(true);
        }
        return craft;
    }

    [Fact]
    public void AnEnemyShieldTakesHitsBreaksAndRegeneratesAfterItsReboot()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The craft stays inactive so its stats can be set before its startup reads them.
        var craft = MakeCraft("Raider", false);
        // 200 shield points and a 0.2 s reboot downtime; the capped recharge loop below relies on
        // this short downtime.
        craft.StatsPackage.MaxShieldHP = 200;
        craft.StatsPackage.ShieldGeneratorDowntime = 0.2f;
        // The shield is built inactive as a child of the craft and is linked to it through its
        // orbit object before any of its startup code runs.
        var shieldObject = new GameObject("Shield");
        shieldObject.SetActive(false);
        shieldObject.transform.SetParent(craft.transform);
        shieldObject.AddComponent<PhotonView>();
        var shield = shieldObject.AddComponent<Shield>();
        shield._orbitObject = craft;
        // An override of 1 asks for a full recharge, which is why the end of the test expects 200
        // rather than part of it.
        shield.NormalizedPercentHPOnRechargeOverride = 1;
        int broken = 0, rebooting = 0;
        shield.OnShieldDestroyed += () => broken++;
        shield.OnShieldRebooting += _ => rebooting++;
        // The craft is activated before the shield, so the craft has started by the time the
        // shield does.
        craft.gameObject.SetActive(true);
        shieldObject.SetActive(true);
        Engine.RunFrames(2);
        // Two frames let both start; the shield begins at its maximum.
        Assert.Equal(200, shield.Currenthp);

        shield.EnableShield();
        // 200 - 80 = 120.
        shield.ApplyRawDamage(80, null);
        Assert.Equal(120, shield.Currenthp);
        // 300 against the remaining 120 overshoots; the points stop at 0, and the break and reboot
        // events each fire once.
        shield.ApplyRawDamage(300, null);
        Assert.Equal(0, shield.Currenthp);
        Assert.Equal(1, broken);
        Assert.Equal(1, rebooting);

        // The wait is capped at 400 frames and stops as soon as the shield is full, so the test
        // does not depend on a frame length.
        for (int i = 0; i < 400 && shield.Currenthp < 200; i++)
        {
            Engine.RunFrame();
        }
        Assert.Equal(200, shield.Currenthp);
        // Once regenerated, the shield no longer counts as destroyed.
        Assert.False(shield.IsDestroyed);
    }

    [Fact]
    public void AnActivatedMissionRunsItsFirstBehaviourAndEndsWhenItCompletes()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var managerObject = new GameObject("Missions");
        managerObject.AddComponent<PhotonView>();
        var manager = managerObject.AddComponent<MissionManager>();
        var data = ScriptableObject.CreateInstance<MissionData>();
        // A single wait behaviour with zero duration, counting down, that sets the Completed phase
        // when done, so the mission should finish within a few frames.
        var wait = new WaitDuration { duration = 0, countDirection = WaitDuration.SliderDirection.Down, setsCompletionState = MissionPhase.Completed };
        data.MissionBehaviours = new List<MissionBehaviour> { wait };
        var ended = new List<Mission>();
        // Kept in a variable so the same delegate can be removed from the type-level event in the
        // finally block.
        System.Action<Mission> onEnd = m => ended.Add(m);
        Mission.OnMissionEnd += onEnd;
        try
        {
            // The scenario action is the entry point; an empty classifier context is enough for it
            // here.
            new SYSALIN.Game.Scenarios.ActionActivateMission { mission = data }.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
            Engine.RunFrames(4);

            // Exactly one mission end is expected, and it is the mission that took ownership of
            // the wait behaviour.
            var mission = Assert.Single(ended);
            Assert.Same(mission, wait.OwnerMission);
            Assert.True(mission.BehaviourStates[0].Phase.HasFlag(MissionPhase.Completed));
            // On ending, the mission leaves the manager's active list and is kept in its ended
            // list.
            Assert.Empty(manager.activeMissions);
            Assert.Contains(mission, manager.endedMissions);

            // A start for a mission nobody holds is dropped.
            manager.StartMission(999);
            // No mission holds id 999, so the active list stays empty.
            Engine.RunFrames(2);
            Assert.Empty(manager.activeMissions);
        }
        finally
        {
            Mission.OnMissionEnd -= onEnd;
        }
    }

    [Fact]
    public void AMissionWaitingForAnInputActionEndsOnlyOnceTheActionIsPerformed()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var managerObject = new GameObject("Missions");
        managerObject.AddComponent<PhotonView>();
        var manager = managerObject.AddComponent<MissionManager>();
        // A standalone input action, enabled so that it can be performed.
        var input = new UnityEngine.InputSystem.InputAction("Jump");
        input.Enable();
        var data = ScriptableObject.CreateInstance<MissionData>();
        // Completes only when the action reports performed, not on any earlier phase.
        var perform = new PerformInputAction
        {
            InputActionReference = UnityEngine.InputSystem.InputActionReference.Create(input),
            completionType = PerformInputAction.TypeOfCompletion.OnPerformed
        };
        data.MissionBehaviours = new List<MissionBehaviour> { perform };

        new SYSALIN.Game.Scenarios.ActionActivateMission { mission = data }.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
        // Without input, four frames leave the behaviour incomplete and the mission as the single
        // active one.
        Engine.RunFrames(4);
        Assert.False(perform.IsComplete);
        Assert.Single(manager.activeMissions);

        // Pressing the enabled action performs it; the following frames let the behaviour notice
        // and end the mission.
        input.Press();
        Engine.RunFrames(4);
        Assert.True(perform.IsComplete);
        Assert.Empty(manager.activeMissions);
    }

    [Fact]
    public void AStartRequestByIdStartsAMissionKeptInARegisteredContainer()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var managerObject = new GameObject("Missions");
        managerObject.AddComponent<PhotonView>();
        var manager = managerObject.AddComponent<MissionManager>();
        // This input action is never enabled or pressed, so the behaviour cannot complete and the
        // started mission remains active for the assertions.
        var data = ScriptableObject.CreateInstance<MissionData>();
        var input = new UnityEngine.InputSystem.InputAction("Jump");
        data.MissionBehaviours = new List<MissionBehaviour> { new PerformInputAction { InputActionReference = UnityEngine.InputSystem.InputActionReference.Create(input) } };
        // The mission is constructed directly and added to a newly created container asset rather
        // than going through an activation action; the manager is expected to find it there by its
        // Id.
        var mission = new Mission(data);
        ScriptableObject.CreateInstance<MissionContainerAsset>().missions.Add(mission);

        manager.StartMission(mission.Id);
        Engine.RunFrames(2);

        Assert.Contains(mission, manager.activeMissions);
        // The first behaviour is Active, not Completed, because its input never fires.
        Assert.Equal(MissionPhase.Active, mission.GetBehaviourState(0));
    }

    [Fact]
    public void AnAggressiveTargetCheckMatchesOnlyTheObjectNamedAsTheTarget()
    {
        Engine.Reset();
        // The prefab stays inactive, is registered in a new container, and its guid is given the
        // language text that the target check compares names against.
        var prefab = new GameObject("RAIDER-448");
        prefab.SetActive(false);
        var prefabObject = prefab.AddComponent<OrbitObject>();
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(prefabObject));
        SYSALIN.Utils.SDOSingleton<SaveValue>.Instance.languageTexts[prefabObject.GetGuid()] = "Raider Ship";
        SYSALIN.Game.Player.LocalPlayer.Instance = new GameObject("Player").AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        // The reference compares by prefab; the test expects the guid parsed from this text to
        // resolve to the registered prefab.
        var reference = new SYSALIN.Client.Utils.CsObjectReference
        {
            compareMethod = SYSALIN.Client.Utils.CsObjectReference.Comparison.Prefab,
            orbitObjectRef = new CloneStarObjectRef { guid = GUIDUnion.Parse("RAIDER-448") }
        };
        // The objective is created bare, with no fields set, and only its HasTarget check is
        // exercised.
        var objective = new DestroyOrbitObjectAggressive();

        // The candidate's name has two spaces where the language text has one and is still
        // expected to match, while an object with an unrelated name is not.
        Assert.True(objective.HasTarget(new GameObject("Raider  Ship").AddComponent<OrbitObject>(), reference));
        Assert.False(objective.HasTarget(new GameObject("Trade Station").AddComponent<OrbitObject>(), reference));
    }

    [Fact]
    public void AReinforcementCallSpawnsItsShipsOnceTheCallDurationHasPassed()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var container = ScriptableObject.CreateInstance<CloneStarObjectContainer>();
        // The helper prefab is registered inactive in a container so the spawn setup can resolve
        // it by guid.
        Assert.True(container.TryRegisterAsset(MakeCraft("SHIP-ENMY-HELPER", false)));
        var scout = MakeCraft("Scout", false);
        // The scout gets an NpcAI and the caller while inactive, so everything the caller needs is
        // assigned before its startup runs.
        scout.gameObject.AddComponent<Gameplay.NPC.AI.NpcAI>();
        var caller = scout.gameObject.AddComponent<NpcReinforcementCaller>();
        caller.reinforcementAbilityContextInfo = new Client.Player.Interactions.ContextInfo();
        // A 0.5 s call that spawns two of the helper when it succeeds.
        caller.reinforcementConfig = new NpcReinforcementCaller.ReinforcementConfig
        {
            CallDuration = 0.5f,
            SpawnSetup = new SpawnSetup { spawns = { new SpawnSetup.Spawn(new CloneStarObjectRef { guid = GUIDUnion.Parse("SHIP-ENMY-HELPER") }, 2) } }
        };
        int succeeded = 0;
        // The success event is created here so its invocations can be counted.
        caller.callSuccessful = new UnityEngine.Events.UnityEvent();
        caller.callSuccessful.AddListener(() => succeeded++);
        scout.gameObject.SetActive(true);

        caller.StartCall();
        // Ten frames are expected to fall short of the call duration, so nothing has spawned yet;
        // the next forty are expected to pass it.
        Engine.RunFrames(10);
        Assert.Empty(caller.spawnedReinforcements);
        Engine.RunFrames(40);

        Assert.Equal(1, succeeded);
        // The spawn count of 2 gives two reinforcements, each a copy whose name begins with the
        // prefab's name.
        Assert.Equal(2, caller.spawnedReinforcements.Count);
        Assert.All(caller.spawnedReinforcements, s => Assert.StartsWith("SHIP-ENMY-HELPER", s.name));

        // A caller that has called once refuses another call.
        caller.StartCall();
        // Forty frames give a refused second call more than enough time to have succeeded, yet the
        // count must stay at one.
        Engine.RunFrames(40);
        Assert.Equal(1, succeeded);
    }

    // A sphere spread of one kind places that kind at every point of the spread.
    [Fact]
    public void ASphereSpawnOfOneKindPlacesAShipAtEveryPoint()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var container = ScriptableObject.CreateInstance<CloneStarObjectContainer>();
        Assert.True(container.TryRegisterAsset(MakeCraft("SHIP-ENMY-RINGER", false)));
        // Sphere mode with radius 50 and amount 3, used with a single spawn of one ship of one
        // kind.
        var spread = new DistributionSettings { distributionMode = DistributionMode.Sphere, distributionRadius = 50, distributionAmount = 3 };
        var setup = new SpawnSetup { spawns = { new SpawnSetup.Spawn(new CloneStarObjectRef { guid = GUIDUnion.Parse("SHIP-ENMY-RINGER") }, 1) }, distributionSettings = spread };

        // SpawnUtils.Spawn is called directly, with a handle carrying the same settings, without
        // any manager or frame stepping.
        var spawned = SpawnUtils.Spawn(setup, new SpawnHandle(null, spread, null));

        // With an amount of 3 the test expects four ships, one more than the amount, all copies of
        // the one registered kind.
        Assert.Equal(4, spawned.Count);
        Assert.All(spawned, s => Assert.StartsWith("SHIP-ENMY-RINGER", s.name));
    }

    [Fact]
    public void StartedWavesSpawnTheirShipsAndAdvanceWhenEachWaveRunsOut()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var container = ScriptableObject.CreateInstance<CloneStarObjectContainer>();
        Assert.True(container.TryRegisterAsset(MakeCraft("SHIP-ENMY-WAVER", false)));
        var managerObject = new GameObject("Waves");
        managerObject.AddComponent<PhotonView>();
        // The manager's WaveSpawned event reports each wave's index as it spawns.
        var manager = managerObject.AddComponent<WavesSpawnManager>();
        var waves = ScriptableObject.CreateInstance<WaveCollectionData>();
        // A local factory so both waves are built alike: 0.5 s long, one reference to the
        // registered ship, and placement at random in the sector.
        WaveCollectionData.Wave MakeWave() => new WaveCollectionData.Wave
        {
            duration = 0.5f,
            spawnReferences = new List<SpawnReference> { new SpawnReference { objectRef = new CloneStarObjectRef { guid = GUIDUnion.Parse("SHIP-ENMY-WAVER") } } },
            config = new WaveCollectionData.WaveConfig { arrivalPositioning = SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.ArrivalPositioning.RandomlyInSector, positioningConfig = new PositioningConfig() }
        };
        waves.waves = new List<WaveCollectionData.Wave> { MakeWave(), MakeWave() };
        var spawned = new List<int>();
        manager.WaveSpawned += (data, index) => spawned.Add(index);

        // Starting spawns the first wave at once, before any frame runs, and moves the
        // collection's progress to 1.
        new WavesStart { waves = waves }.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
        Assert.Equal(new[] { 0 }, spawned);
        Assert.Equal(1, waves.CurrentProgress);
        // Sixty frames are expected to outlast the first wave's 0.5 s, so the second wave spawns
        // after it.
        Engine.RunFrames(60);

        Assert.Equal(new[] { 0, 1 }, spawned);
        // One ship per wave is recorded in the manager's ship-to-wave map, two in all.
        Assert.Equal(2, manager._shipToWaveInfo.Count);
    }

    /// <summary>
    /// Builds an inactive crewman with locomotion, parameters, inventory, input, a child model with
    /// an Animator, a Health attribute and a health component. It then adds a LocalPlayer wired to
    /// the locomotion and health; the caller either activates it or uses it as a prefab.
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
        // The single Health attribute starts at 100, which the death test's 100 - 30 = 70 relies
        // on.
        crewman.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>().Attributes =
            new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100) };
        var health = crewman.AddComponent<CustomCharacterHealth>();
        // The health component is given a fresh defense type asset.
        health.DefenseType = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var player = crewman.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        player.Locomotion = locomotion;
        player.characterHealth = health;
        return player;
    }

    [Fact]
    public void AnNpcGunnerFiresASyncedProjectileAtThePlayerShipThatFliesAndExpires()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The synchronizer keeps the list of live synced projectiles that the assertions read.
        var synchronizerObject = new GameObject("Projectiles");
        synchronizerObject.AddComponent<PhotonView>();
        var synchronizer = synchronizerObject.AddComponent<SyncedProjectilesSynchronizer>();
        // The projectile prefab stays inactive, has a 0.5 s lifetime, and is registered so the gun
        // can spawn it by guid.
        var prefab = new GameObject("PROJ-NPC-BOLT");
        prefab.SetActive(false);
        var prefabObject = prefab.AddComponent<OrbitObject>();
        var bolt = prefab.AddComponent<SyncedProjectile>();
        bolt.HasDesignatedLifetime = true;
        bolt.DesignatedLifetime = 0.5f;
        Assert.True(ScriptableObject.CreateInstance<CloneStarObjectContainer>().TryRegisterAsset(prefabObject));
        // The target ship sits 300 units along z, inside the gun's range of 500.
        var playerShip = new GameObject("Player ship");
        playerShip.AddComponent<PhotonView>();
        playerShip.AddComponent<PlayerControlledShip>();
        playerShip.transform.position = new Vector3(0, 0, 300);
        var gunner = MakeCraft("Gunner", false);
        var gun = gunner.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ShootingEnemyController>();
        gun.range = 500;
        // A cooldown of 10 keeps the gun to a single shot within this test, so the projectile list
        // holds exactly one entry.
        gun.cooldown = 10;
        gun.projectileRef = new CloneStarObjectRef { guid = GUIDUnion.Parse("PROJ-NPC-BOLT") };
        gunner.gameObject.SetActive(true);

        Engine.RunFrames(3);
        // The tracked shot is a spawned copy, not the prefab, and records the gunner as its
        // source.
        var shot = Assert.Single(synchronizer.Projectiles);
        Assert.NotSame(bolt, shot);
        Assert.Same(gunner, shot.Source);
        float z = shot.transform.position.z;
        Engine.RunFrames(5);
        // Five frames later it has moved further along z, toward the ship.
        Assert.True(shot.transform.position.z > z);

        // After its 0.5 s lifetime the projectile is removed from the list and destroyed.
        Engine.RunFrames(40);
        Assert.Empty(synchronizer.Projectiles);
        // Unity's overloaded == reports a destroyed object as null even though the C# reference is
        // not null, so Assert.Null would miss the destruction.
        Assert.True(shot == null);
    }

    [Fact]
    public void AHullDropBelowItsThresholdWritesTheStatusEventsLogLineOnce()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // Both event buses exist before the ship and its status components start.
        var buses = new GameObject("Buses");
        buses.AddComponent<SYSALIN.Network.ModelEventBus>();
        buses.AddComponent<SYSALIN.Client.ViewEventBus>();
        var shipObject = new GameObject("Player ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        // With 100 hit points, each 30-point hit removes 30 percent.
        ship.MaxHitPoints = new Gameplay.Utilities.ModifiableFloat(100);
        shipObject.AddComponent<ShipStatus>();
        var hullEvent = ScriptableObject.CreateInstance<ShipHullEvent>();
        // A downward crossing of 50 percent, with no frequency limit, writes the message to the
        // ship log.
        hullEvent.hullDamageDirection = ShipHullEvent.Direction.Down;
        hullEvent.lowerThresholdPercentage = 50;
        hullEvent.maxFrequency = 0;
        hullEvent.logEvent = true;
        hullEvent.logMessage = "Hull integrity below half";
        var collection = ScriptableObject.CreateInstance<ShipStatusEventCollection>();
        collection.EventDefinitions = new AbstractShipStatusEvent[] { hullEvent };
        // The notification controller is parented to the ship and gets its collection while
        // inactive; the controller is then activated before the ship.
        var controllerObject = new GameObject("Notifications");
        controllerObject.transform.SetParent(shipObject.transform);
        controllerObject.SetActive(false);
        controllerObject.AddComponent<ShipStatusNotificationController>().eventCollection = collection;
        controllerObject.SetActive(true);
        shipObject.SetActive(true);
        Engine.RunFrames(2);
        // Log entries are counted from this number, since entries may already exist.
        int before = ShipLogUtilities.Entries.Count;

        // 100 - 30 = 70, still above half, so no entry is written.
        ship.ApplyRawDamage(30, null);
        Assert.Equal(before, ShipLogUtilities.Entries.Count);
        // 70 - 30 = 40 crosses below 50, giving exactly one entry with the configured message.
        ship.ApplyRawDamage(30, null);
        Assert.Equal(before + 1, ShipLogUtilities.Entries.Count);
        Assert.Equal("Hull integrity below half", ShipLogUtilities.Entries[before]);

        // Further damage below the threshold crosses nothing.
        ship.ApplyRawDamage(30, null);
        Engine.RunFrames(2);
        Assert.Equal(before + 1, ShipLogUtilities.Entries.Count);
    }

    [Fact]
    public void AnNpcOrderedToJumpToASectorChargesJumpsArrivesAndStaysThere()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The NPC impulse manager is in the scene before the jumper starts.
        var managerObject = new GameObject("NpcImpulseManager");
        managerObject.AddComponent<PhotonView>();
        managerObject.AddComponent<SYSALIN.Game.ImpulseJumping.NpcImpulseManager>();
        // Two sectors; the freighter starts in the first, at the origin.
        var home = new GameSessionSector("Home", 0);
        var far = new GameSessionSector("Far", 1);
        var craft = MakeCraft("Freighter", false);
        // The jumper is added after a rigidbody and an NpcShipMover. It gets a 0.5 s charge, a 0.5
        // s jump and a 0.1 s think interval, all before the craft is activated.
        craft.gameObject.AddComponent<Rigidbody>();
        craft.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        craft.SetSector(home, Vector3.zero);
        var jumper = craft.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.NpcImpulseJumper>();
        jumper.chargeDuration = 0.5f;
        jumper.jumpDuration = 0.5f;
        jumper.thinkInterval = 0.1f;
        craft.gameObject.SetActive(true);
        int jumps = 0;
        // Counts StateChanged events; the test expects exactly one for the whole trip.
        jumper.StateChanged += _ => jumps++;

        // A copy of the default command, with jump-point priority 0 and the far sector as target.
        var command = SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.ImpulseCommand.Default;
        command.moveToJumpPointPriority = 0;
        command.targetSector = far;
        jumper.AddCommand(command);
        // Stepping stops on the first frame the craft reports the far sector, capped at 600
        // frames.
        for (int i = 0; i < 600 && craft.GetSector() != far; i++)
        {
            Engine.RunFrame();
        }

        Assert.Same(far, craft.GetSector());
        Assert.Equal(1, jumps);
        // 300 more frames leave it in the far sector, with its jumper inactive and no further
        // state change.
        Engine.RunFrames(300);
        Assert.Same(far, craft.GetSector());
        Assert.Equal(SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.StateType.Inactive, jumper.state.stateType);
        Assert.Equal(1, jumps);
    }

    [Fact]
    public void AnNpcOrderedToJumpToAnObjectFollowsItWhenItMovesSector()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var managerObject = new GameObject("NpcImpulseManager");
        managerObject.AddComponent<PhotonView>();
        managerObject.AddComponent<SYSALIN.Game.ImpulseJumping.NpcImpulseManager>();
        var home = new GameSessionSector("Home", 0);
        var far = new GameSessionSector("Far", 1);
        var next = new GameSessionSector("Next", 2);
        // The target is active from the start and placed in the far sector.
        var target = MakeCraft("Beacon");
        target.SetSector(far, Vector3.zero);
        var craft = MakeCraft("Freighter", false);
        craft.gameObject.AddComponent<Rigidbody>();
        craft.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        craft.SetSector(home, Vector3.zero);
        var jumper = craft.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.NpcImpulseJumper>();
        jumper.chargeDuration = 0.5f;
        jumper.jumpDuration = 0.5f;
        jumper.thinkInterval = 0.1f;
        craft.gameObject.SetActive(true);

        var command = SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.ImpulseCommand.Default;
        command.moveToJumpPointPriority = 0;
        command.goal = SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.ImpulseGoal.JumpToOrbitObject;
        // The goal is an orbit object rather than a sector, referencing the target craft.
        command.targetOrbitObject = new SYSALIN.Client.Utils.CsObjectReference(target);
        jumper.AddCommand(command);
        // The same capped stepping as in the sector test, until the freighter reaches the target's
        // sector.
        for (int i = 0; i < 600 && craft.GetSector() != far; i++)
            Engine.RunFrame();
        Assert.Same(far, craft.GetSector());

        // The object moves on; the idle ship sets off after it instead of staying where it was.
        target.SetSector(next, Vector3.zero);
        for (int i = 0; i < 600 && craft.GetSector() != next; i++)
            Engine.RunFrame();
        Assert.Same(next, craft.GetSector());
    }

    [Fact]
    public void TheNpcJumperManagerOfTheOwnerWritesItsJumpersStateWhenSerialized()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var managerObject = new GameObject("NpcImpulseManager");
        managerObject.AddComponent<PhotonView>();
        var manager = managerObject.AddComponent<SYSALIN.Game.ImpulseJumping.NpcImpulseManager>();
        // No position or command is given, so the jumper sits idle.
        var craft = MakeCraft("Freighter", false);
        craft.gameObject.AddComponent<Rigidbody>();
        craft.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        craft.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.NpcImpulseJumper>();
        craft.gameObject.SetActive(true);
        // A near, idle jumper goes out on every fourth fixed step.
        while (manager.sceneRouteRunnerFixedTimestep % 4 != 0)
            Engine.RunFrame();
        // The position is set on the rigidbody after the wait, so the write on this step carries
        // it.
        craft.GetComponent<Rigidbody>().position = new Vector3(30, 0, 0);

        // A stream in writing mode, with no sender.
        var written = new PhotonStream(true, null);
        ((IPunObservable)manager).OnPhotonSerializeView(written, new PhotonMessageInfo(null, 0, manager.photonView));
        // For the one jumper the manager is expected to write four values, the second being the
        // rigidbody position.
        Assert.Equal(4, written.Count);
        Assert.Equal(new Vector3(30, 0, 0), written.ToArray()[1]);
    }

    // Each client has its own copy of an NPC, with its own instance but the same network view:
    // the owner's send puts the other client's copy where the owner's is.
    [Fact]
    public void AnNpcJumpersStateSentByItsOwnerMovesTheSameNpcOnAnotherClient()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // A SceneRoutineRunner is placed in the scene for this exchange.
        new GameObject("SceneRoutineRunner").AddComponent<SceneRoutineRunner>();
        // Each call builds a separate freighter with its view forced to id 1001, so the two copies
        // are distinct instances that share one network view id.
        SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.NpcImpulseJumper MakeJumper()
        {
            var craft = MakeCraft("Freighter", false);
            craft.GetComponent<PhotonView>().ViewID = 1001;
            craft.gameObject.AddComponent<Rigidbody>();
            craft.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
            var jumper = craft.gameObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.NpcImpulseJumper>();
            craft.gameObject.SetActive(true);
            return jumper;
        }
        var ownerObject = new GameObject("NpcImpulseManager");
        ownerObject.AddComponent<PhotonView>();
        var owner = ownerObject.AddComponent<SYSALIN.Game.ImpulseJumping.NpcImpulseManager>();
        var sent = MakeJumper();
        // Waits for a step on which the owner writes the idle jumper, as in the previous test.
        while (owner.sceneRouteRunnerFixedTimestep % 4 != 0)
            Engine.RunFrame();
        sent.Rigidbody.position = new Vector3(30, 0, 0);
        var written = new PhotonStream(true, null);
        ((IPunObservable)owner).OnPhotonSerializeView(written, new PhotonMessageInfo(null, 0, owner.photonView));
        // The owner side is destroyed before the reader is built, so only one object with view id
        // 1001 exists at a time.
        Object.DestroyImmediate(sent.gameObject);
        Object.DestroyImmediate(ownerObject);

        var readerObject = new GameObject("NpcImpulseManager");
        // Setting the owner actor number to 2 puts this manager on the receiving side.
        readerObject.AddComponent<PhotonView>().OwnerActorNr = 2;
        var reader = readerObject.AddComponent<SYSALIN.Game.ImpulseJumping.NpcImpulseManager>();
        // The receiving copy starts at its own position; only the stream can move it.
        var received = MakeJumper();
        ((IPunObservable)reader).OnPhotonSerializeView(new PhotonStream(false, written.ToArray()), new PhotonMessageInfo(null, 0, reader.photonView));
        // The reader matched the entry to the jumper with the same view id and applied the sent
        // position.
        Assert.Equal(new Vector3(30, 0, 0), received.Rigidbody.position);
    }

    [Fact]
    public void TheSetObjectiveStateActionMovesTheSessionsObjectiveAndTellsItsListeners()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var data = ScriptableObject.CreateInstance<ObjectiveData>();
        data.mainMission = ScriptableObject.CreateInstance<MissionData>();
        // The objective holds its data asset, one mission for the asset's main mission, and two
        // sectors.
        var objective = new Objective { Asset = data, ObjectiveMissions = new List<Mission> { new Mission(data.mainMission) }, ObjectiveSectors = new List<GameSessionSector> { new GameSessionSector("Staging", 0), new GameSessionSector("Encounter", 1) } };
        // Kept for the cleanup, which removes the objective from the session's world encounter.
        var session = CrewGame.Instance.Session;
        // Set to Ongoing before the handler is attached, so this change is not recorded.
        objective.SetState(ObjectiveState.Ongoing, false);
        var changes = new List<ObjectiveState>();
        // Only changes of this objective are recorded, so events for other objectives cannot
        // disturb the count.
        System.Action<Objective, ObjectiveState> onChange = (changed, state) => { if (changed == objective) changes.Add(state); };
        Objective.OnObjectiveStateChanged += onChange;
        try
        {
            // The context carries outcome and condition text and a Beacon craft.
            var context = new Classifier.ClassifierContext("outcome", "condition", null, MakeCraft("Beacon"), null);
            // The action is given the data asset, not the objective, and is expected to find the
            // objective that holds it.
            new SetObjectiveState(data, ObjectiveState.Waiting).Invoke(context);
            Assert.Equal(ObjectiveState.Waiting, objective.State);
            Assert.Equal(new[] { ObjectiveState.Waiting }, changes);

            // Setting the state it already has changes nothing.
            new SetObjectiveState(data, ObjectiveState.Waiting).Invoke(context);
            Assert.Single(changes);
        }
        finally
        {
            Objective.OnObjectiveStateChanged -= onChange;
            session.WorldEncounter.RemoveEncounter(objective);
        }
    }

    [Fact]
    public void TheMainObjectiveCountCriteriaCountsTheSessionsCompletedMainObjectives()
    {
        Engine.Reset();
        // The single-player scenario recorder is reset as well.
        ScenarioSinglePlayerRecorder.Reset();
        var data = ScriptableObject.CreateInstance<ObjectiveData>();
        // A primary, completed objective is added to the session for the check and removed again
        // in finally.
        data.ObjectiveMood = ObjectiveMood.Primary;
        var objective = new Objective { Asset = data, State = ObjectiveState.Completed };
        var session = CrewGame.Instance.Session;
        session.Objectives.Add(objective);
        try
        {
            // At least one, counting only completed objectives: the single primary objective meets
            // it.
            Assert.True(new MainObjectiveCountCriteria { type = ScenarioCriteria.MeasurementType.GreaterThanOrEqual, value = 1, onlyCountCompleted = true }.IsCriteriaMet());
        }
        finally
        {
            session.Objectives.Remove(objective);
        }
    }

    [Fact]
    public void TheDisableHintsActionHidesTheShownHintAndKeepsHintsOff()
    {
        Engine.Reset();
        var hints = new GameObject("Hints").AddComponent<HintsController>();
        // A hint is shown before the action runs.
        hints.shownHint = new HintsController.HintInfo { Hint = ScriptableObject.CreateInstance<Hint>() };

        // Turning hints off both sets the force flag and clears the shown hint.
        new DisableHints { disableHints = true }.Invoke(new Classifier.ClassifierContext());
        Assert.True(hints.ForceDisableHints);
        Assert.Null(hints.shownHint.Hint);

        // Turning them back on clears the flag.
        new DisableHints { disableHints = false }.Invoke(new Classifier.ClassifierContext());
        Assert.False(hints.ForceDisableHints);
    }

    [Fact]
    public void APlayerHitDownToNoHealthDiesOnce()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // One damage type, put in a table that is made current and passed with every hit.
        var kinetic = ScriptableObject.CreateInstance<Gameplay.Damage.DamageType>();
        var table = ScriptableObject.CreateInstance<Gameplay.Damage.DamageTypesTable>();
        table.DamageTypes = new List<Gameplay.Damage.DamageType> { kinetic };
        Gameplay.Damage.DamageTypesTable.Current = table;
        var player = MakeCrewman();
        var health = player.characterHealth;
        var crewman = player.gameObject;
        int deaths = 0;
        // Kept so it can be removed from the type-level death event in finally.
        System.Action<SYSALIN.Game.DeathCause, int> onDeath = (cause, actor) => deaths++;
        SYSALIN.Game.Player.Player.OnLifeformDeath += onDeath;
        // Activation runs the crewman's startup; two frames let it settle before the hits.
        crewman.SetActive(true);
        Engine.RunFrames(2);
        try
        {
            // 100 - 30 = 70, with no death.
            player.ApplyHitDamage(30, null, kinetic, Vector3.zero, Quaternion.identity);
            Assert.Equal(70, health.HitPoints());
            Assert.Equal(0, deaths);
            // 500 overshoots the remaining 70 and the points stop at 0; the extra 10-point hit on
            // the dead player must not raise a second death.
            player.ApplyHitDamage(500, null, kinetic, Vector3.zero, Quaternion.identity);
            player.ApplyHitDamage(10, null, kinetic, Vector3.zero, Quaternion.identity);

            Assert.Equal(0, health.HitPoints());
            Assert.Equal(SYSALIN.Ship.Object.LifeState.Dead, player.State);
            Assert.Equal(1, deaths);
        }
        finally
        {
            SYSALIN.Game.Player.Player.OnLifeformDeath -= onDeath;
        }
    }

    [Fact]
    public void TheClientGameStartsActiveAndTakesInItsPlayersUnderTheirPhotonActors()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The crewman built by MakeCrewman serves as the prefab and is placed in the default
        // Photon pool's resource cache under "Crewman", so PhotonNetwork.Instantiate finds it by
        // that name.
        var prefab = MakeCrewman();
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = prefab.gameObject;
        // This player exists before the client game does.
        var early = PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity).GetComponent<SYSALIN.Game.Player.LocalPlayer>();
        var states = new List<SYSALIN.Game.ClientGameState>();
        System.Action<SYSALIN.Game.ClientGameState> onState = states.Add;
        // State changes are recorded only while the game starts; the handler is removed right
        // after.
        EventBus.OnClientGameStateChanged += onState;
        var gameObject = new GameObject("ClientGame");
        gameObject.AddComponent<PhotonView>();
        var game = gameObject.AddComponent<SYSALIN.Game.ClientGame>();
        Engine.RunFrames(2);
        EventBus.OnClientGameStateChanged -= onState;
        // Starting gives exactly one state change, straight to active.
        Assert.Equal(new[] { SYSALIN.Game.ClientGameState.GameStateActive }, states);
        // A second player, created after the game.
        var late = PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity).GetComponent<SYSALIN.Game.Player.LocalPlayer>();
        Engine.RunFrames(2);

        Assert.Same(game, SYSALIN.Game.ClientGame.Current);
        // Both players are listed, earliest first; the early one carries the local Photon actor
        // number and is found by it.
        Assert.Equal(new SYSALIN.Game.Player.Player[] { early, late }, game.Players);
        Assert.Equal(PhotonNetwork.LocalPlayer.ActorNumber, early.ActorId);
        Assert.Same(early, game.GetPlayer(PhotonNetwork.LocalPlayer.ActorNumber));
    }

    [Fact]
    public void TheFailQuestActionEndsTheGameForEveryoneInDefeat()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var gameObject = new GameObject("ClientGame");
        gameObject.AddComponent<PhotonView>();
        var game = gameObject.AddComponent<SYSALIN.Game.ClientGame>();
        // Two frames let the game start before the action runs.
        Engine.RunFrames(2);

        new FailQuest().Invoke(new Classifier.ClassifierContext());

        // The game ends for everyone, with defeat as the players' quest result.
        Assert.Equal(SYSALIN.Game.ClientGameState.Ended, game.GameState);
        Assert.Equal(SYSALIN.Client.UserData.QuestResult.Defeat, game.PlayersQuestResult);
    }

    // A departure effect with its default settings lives out its 4 s destruction delay, not the
    // 1 s of its particles.
    [Fact]
    public void AnImpulseDepartureEffectLastsItsDestructionDelay()
    {
        Engine.Reset();
        // The effect runs with its default settings only.
        var effect = new GameObject("Departure").AddComponent<VFX.ImpulseDepartureEffect>();
        // The effect must still exist after the first 120 frames and be destroyed within the next
        // 150; both checks rely on Unity's overloaded comparison with null.
        Engine.RunFrames(120);
        Assert.True(effect != null);
        Engine.RunFrames(150);
        Assert.True(effect == null);
    }
}
