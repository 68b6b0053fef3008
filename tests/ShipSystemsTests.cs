/*
 * Builds ship systems piece by piece in the engine and drives each through one job: life support
 * feeding rooms, the gravity scoop, the auto-mechanic, cruise control, ship collisions, the void
 * drive's charge and jump, and modules following their power. Helpers parent objects, build a
 * reactor-fed power system and switch a drain on in it, lay out ten-unit rooms, and assemble a
 * void drive of two engines on a ship. Most tests build their objects inactive, activate them once
 * wired, run a set number of frames and then assert, and where a ViewID is set it differs from
 * every other in the file. Shared state such as the active sector and registered assets is undone
 * in finally blocks.
 */
using System.Collections.Generic;
using Gameplay.Atmosphere;
using Gameplay.Defects;
using Gameplay.Power;
using Gameplay.Ship;
using Gameplay.Ship.VoidJump;
using FMODUnity;
using ResourceAssets;
using SYSALIN.Client.Ship.Interactions;
using Gameplay.SpacePlatforms;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Objects;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.AutoMechanic;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 20 of the ship and space part (sysalin-ship-space-game) that earlier tests left
/// open, each from its entry.
/// </summary>
[Collection("Engine")]
public class ShipSystemsTests
{
    /// <summary>
    /// Creates a named object under the parent; SetParent keeps the world position, so the new
    /// object stays at the world origin.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// The ship's power system with one reactor, already running its lights; the drain given is
    /// then connected to it and switched on.
    /// </summary>
    static void PowerOn(PowerDrain drain)
    {
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectToSystem(system);
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        // The lights drain is connected and switched on before the given drain joins, so that
        // drain enters a running system that already feeds one drain.
        var lights = new GameObject("Lights").AddComponent<PowerDrain>();
        lights.ConnectToPowerSystem(propagator);
        system.RequestPowerChange(true);
        lights.RequestSetPowerState(true);
        drain.ConnectToPowerSystem(propagator);
        drain.RequestSetPowerState(true);
    }

    /// <summary>
    /// Places a room under the ship with a 10-unit cube of bounds centred on the centre given and a
    /// sphere collider type. Rooms at x = −5 and x = 5 span −10 to 0 and 0 to 10 and meet at x = 0,
    /// where the door sits; rooms at ±50 touch nothing.
    /// </summary>
    static Room MakeRoom(GameObject ship, string name, Vector3 centre)
    {
        var room = Child(ship, name).AddComponent<Room>();
        room.transform.position = centre;
        room._bounds = new Bounds(centre, new Vector3(10, 10, 10));
        room._size = new Vector3(10, 10, 10);
        room._colliderType = ColliderType.Sphere;
        return room;
    }

    // Job 12: a powered life support in full-auto mode draws oxygen and air from the ship's
    // atmosphere into its own room and the room a portal joins to it, not into a room apart.
    [Fact]
    public void LifeSupportFeedsItsJoinedRoomsFromTheShipsAtmosphere()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var ship = new GameObject("Ship");
        ship.SetActive(false);
        var rooms = ship.AddComponent<RoomCollection>();
        var atmosphere = ship.AddComponent<Atmosphere>();
        atmosphere.RoomAtmospheres = new DictionarySerializable<Room, AtmosphereValues>();
        var engineRoom = MakeRoom(ship, "EngineRoom", new Vector3(-5, 0, 0));
        var bridge = MakeRoom(ship, "Bridge", new Vector3(5, 0, 0));
        var hold = MakeRoom(ship, "Hold", new Vector3(50, 0, 0));
        var tank = MakeRoom(ship, "Tank", new Vector3(-50, 0, 0));
        // The door stays at the world origin, on the shared face of the engine room and bridge,
        // fully open with a radius of 1.
        var portal = Child(ship, "Door").AddComponent<RoomPortal>();
        portal.Opening = 1f;
        portal.OpeningRadius = 1f;
        var moduleObject = Child(ship, "LifeSupport");
        // The module is placed at the engine room's centre.
        moduleObject.transform.position = new Vector3(-5, 0, 0);
        moduleObject.AddComponent<PhotonView>();
        var lifeSupport = moduleObject.AddComponent<LifeSupportModule>();
        lifeSupport.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        lifeSupport.DefectSystem = moduleObject.AddComponent<Gameplay.Defects.DefectSystem>();
        // FullAuto is stored as its byte in a switch whose max value is 4.
        lifeSupport.TemperatureSwitch = new ChangeResponsiveByte { currentValue = (byte)LifeSupportModule.SwitchMode.FullAuto, MaxValue = 4 };
        lifeSupport.RadiationScrubberSwitch = new ChangeResponsiveBool();
        ship.SetActive(true);
        // The portal is reconnected only after activation, once every room has started.
        rooms.ReConnectPortal(portal);
        // The tank's air is set through the atmosphere, unlike the other rooms'; its oxygen
        // falling below 1 at the end is how the draw is seen.
        atmosphere.SetAtmosphereValues(tank, new AtmosphereValues { Pressure = 101325f, Oxygen = 1f, Temperature = 20f });
        foreach (var room in new[] { engineRoom, bridge, hold })
        {
            // The three ship rooms start at half pressure and half oxygen.
            room.AtmosphereValues = new AtmosphereValues { Pressure = 50000f, Oxygen = 0.5f, Temperature = 20f };
        }
        // Ten unpowered frames: the engine room's oxygen has to stay exactly 0.5.
        Engine.RunFrames(10);
        Assert.Equal(0.5f, engineRoom._oxygenLevel);

        PowerOn(lifeSupport.PowerDrain);
        Engine.RunFrames(30);

        // Thirty powered frames raise oxygen in the module's room and in the bridge joined by the
        // door, and raise the bridge's pressure.
        Assert.True(engineRoom._oxygenLevel > 0.5f);
        Assert.True(bridge._oxygenLevel > 0.5f);
        Assert.True(bridge._pressureLevel > 50000f);
        // The hold, 45 units from the bridge and joined by no door, keeps exactly 0.5.
        Assert.Equal(0.5f, hold._oxygenLevel);
        Assert.True(atmosphere.GetAtmosphereValues(tank).Oxygen < 1f);
    }

    // A powered life support in auto-oxygen mode with the radiation scrubber on gives a joined
    // radiation room half the oxygen of a normal room of the same size (it was scaled by the frame
    // time twice more, so the radiation room gained next to nothing).
    [Fact]
    public void LifeSupportGivesAJoinedRadiationRoomHalfTheOxygen()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var ship = new GameObject("Ship");
        ship.SetActive(false);
        var rooms = ship.AddComponent<RoomCollection>();
        var atmosphere = ship.AddComponent<Atmosphere>();
        atmosphere.RoomAtmospheres = new DictionarySerializable<Room, AtmosphereValues>();
        var engineRoom = MakeRoom(ship, "EngineRoom", new Vector3(-5, 0, 0));
        var reactorRoom = MakeRoom(ship, "ReactorRoom", new Vector3(5, 0, 0));
        // The reactor room is marked as the radiation room and is the only room the door joins to
        // the engine room.
        reactorRoom._spaceRoomType = SpaceRoomType.Radiation;
        var tank = MakeRoom(ship, "Tank", new Vector3(-50, 0, 0));
        var portal = Child(ship, "Door").AddComponent<RoomPortal>();
        portal.Opening = 1f;
        portal.OpeningRadius = 1f;
        var moduleObject = Child(ship, "LifeSupport");
        moduleObject.transform.position = new Vector3(-5, 0, 0);
        moduleObject.AddComponent<PhotonView>();
        var lifeSupport = moduleObject.AddComponent<LifeSupportModule>();
        lifeSupport.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        lifeSupport.DefectSystem = moduleObject.AddComponent<Gameplay.Defects.DefectSystem>();
        lifeSupport.TemperatureSwitch = new ChangeResponsiveByte { currentValue = (byte)LifeSupportModule.SwitchMode.AutoOxygen, MaxValue = 4 };
        // The scrubber switch is assigned straight from a bool.
        lifeSupport.RadiationScrubberSwitch = true;
        ship.SetActive(true);
        rooms.ReConnectPortal(portal);
        atmosphere.SetAtmosphereValues(tank, new AtmosphereValues { Pressure = 101325f, Oxygen = 1f, Temperature = 20f });
        foreach (var room in new[] { engineRoom, reactorRoom })
        {
            room.AtmosphereValues = new AtmosphereValues { Pressure = 50000f, Oxygen = 0.5f, Temperature = 20f };
        }
        Engine.RunFrames(10);

        PowerOn(lifeSupport.PowerDrain);
        Engine.RunFrames(30);

        // Both rooms are the same 10-unit size, so the radiation room is expected to gain half the
        // normal rise, allowed from 40% to 60%: with a normal gain of 0.2, the reactor room must
        // end between 0.58 and 0.62.
        float normalGain = engineRoom._oxygenLevel - 0.5f;
        Assert.True(normalGain > 0f);
        Assert.InRange(reactorRoom._oxygenLevel - 0.5f, normalGain * 0.4f, normalGain * 0.6f);
    }

    // Job 10: the scoop is off while the crew's ship is between sectors and while unpowered; once
    // the ship is in a sector and the scoop powered, it pulls the ore floating in front of it into
    // its socket, and leaves a floating item of another kind alone.
    [Fact]
    public void APoweredScoopInASectorPullsFloatingOreIntoItsSocket()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // A RepeatEventScheduler is put in the scene before the ship is built.
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        var ore = ScriptableObject.CreateInstance<CsTag>();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 4001;
        shipObject.AddComponent<PlayerControlledShip>();
        shipObject.AddComponent<SpacePlatform>();
        var scoopObject = Child(shipObject, "GravityScoop");
        scoopObject.AddComponent<PhotonView>().ViewID = 4002;
        var socketObject = Child(scoopObject, "OreSocket");
        var socket = socketObject.AddComponent<CarryablesSocket>();
        socket._carryableStoreTransform = Child(socketObject, "Store").transform;
        socket._carrier = socketObject.AddComponent<Gameplay.Carryables.Carrier>();
        var provider = scoopObject.AddComponent<CarryablesSocketProvider>();
        provider.Sockets = new List<CarryablesSocket> { socket };
        var scoop = scoopObject.AddComponent<GravityScoopModule>();
        scoop.PowerDrain = scoopObject.AddComponent<PowerDrain>();
        scoop.DefectSystem = scoopObject.AddComponent<Gameplay.Defects.DefectSystem>();
        scoop.SocketProvider = provider;
        var attractorObject = Child(scoopObject, "Attractor");
        attractorObject.AddComponent<PhotonView>().ViewID = 4003;
        var attractor = attractorObject.AddComponent<CarryableAttractor>();
        attractor._carryablesSocketProvider = provider;
        attractor._attractPoint = attractorObject.transform;
        attractor.MaxRange = new ModifiableFloat(30f);
        attractor._pullVelocity = new ModifiableFloat(20f);
        // The tag list holds ore and a null; the untagged scrap still has to be left alone, so the
        // null entry matches nothing here.
        attractor.csTags = new[] { ore, null };
        attractor.AttractObjectList = new List<CarryableObject>();
        scoop.CarryableAttractor = attractor;
        shipObject.SetActive(true);
        // Creates an item on layer 6 at the position given, with a sphere collider for ship
        // detection and the given tag, or an empty tag array for null.
        CarryableObject Floating(string name, Vector3 position, CsTag tag)
        {
            var itemObject = new GameObject(name) { layer = 6 };
            itemObject.transform.position = position;
            itemObject.AddComponent<PhotonView>();
            var item = itemObject.AddComponent<CarryableObject>();
            item.shipDetectionCollider = itemObject.AddComponent<SphereCollider>();
            item.CsTags = tag != null ? new[] { tag } : new CsTag[0];
            return item;
        }
        // Everything on the ship sits at the origin, so the scrap is nearer the attractor (5) than
        // the ore (10) and both lie inside its 30-unit range; the scrap stays only because of its
        // tags.
        var chunk = Floating("OreChunk", new Vector3(0, 0, 10), ore);
        var scrap = Floating("Scrap", new Vector3(0, 0, 5), null);
        int captured = 0;
        // A fresh UnityEvent, so the count hears only this listener.
        scoop.OnItemCaptured = new UnityEngine.Events.UnityEvent();
        scoop.OnItemCaptured.AddListener(() => captured++);
        // Not powered and not in a sector: the chunk must not move at all.
        Engine.RunFrames(60);
        Assert.Equal(new Vector3(0, 0, 10), chunk.transform.position);

        PowerOn(scoop.PowerDrain);
        Engine.RunFrames(60);
        // Powered but still between sectors: the chunk is still exactly where it was laid.
        Assert.Equal(new Vector3(0, 0, 10), chunk.transform.position);

        // The ship enters the Belt sector through the welcome manager, the last condition the
        // scoop needs.
        new WelcomeSectorManager(new GameSessionSector("Belt", 0), false).Execute(null);
        Engine.RunFrames(120);

        // The ore ends as the socket's payload, one capture is counted, and the scrap has not
        // moved.
        Assert.Same(chunk, socket.Payload);
        Assert.Equal(1, captured);
        Assert.Equal(new Vector3(0, 0, 5), scrap.transform.position);
    }

    // Job 13: the auto-mechanic's defect action, switched to run, repairs one stage of the ship's
    // active defect each time its interval runs out and tells every client of the repair; switched
    // off, it repairs nothing.
    [Fact]
    public void TheAutoMechanicRepairsADefectStageEachIntervalWhileItsActionRuns()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 4101;
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        var damageController = shipObject.AddComponent<PlayerShipDefectDamageController>();
        // Damage controller and ship are linked both ways.
        damageController.playerShip = ship;
        ship.defectController = damageController;
        var conduitObject = Child(shipObject, "Conduit");
        conduitObject.AddComponent<PhotonView>().ViewID = 4102;
        var defect = conduitObject.AddComponent<Defect>();
        // Three stages, with indices 0 to 2.
        defect.defectStages = new List<DefectStage> { new DefectStage(), new DefectStage(), new DefectStage() };
        var defects = conduitObject.AddComponent<DefectSystem>();
        defects.AvailableDefects = new List<Defect> { defect };
        defects.defectDamageController = damageController;
        var mechanicObject = Child(shipObject, "AutoMechanic");
        mechanicObject.AddComponent<PhotonView>().ViewID = 4103;
        var mechanic = mechanicObject.AddComponent<AutoMechanicModule>();
        mechanic.PowerDrain = mechanicObject.AddComponent<PowerDrain>();
        mechanic.DefectSystem = mechanicObject.AddComponent<DefectSystem>();
        // The mechanic's own defect system has no defects of its own.
        mechanic.DefectSystem.AvailableDefects = new List<Defect>();
        var action = Child(mechanicObject, "DefectAction").AddComponent<AutoMechanicAction>();
        // The action starts Off; Off and Run are byte values of a switch whose max value is 6.
        action.TriSwitch = new ChangeResponsiveByte { currentValue = (byte)AutoMechanicModule.SwitchMode.Off, MaxValue = 6 };
        action.BaseIntervalInSeconds = 1f;
        mechanic.actions = new List<AutoMechanicAction> { action };
        int repairs = 0;
        action.onActionCompleted = () => repairs++;
        shipObject.SetActive(true);
        Engine.RunFrames(2);
        // Repair is started, then the defect is set to its top stage, 2.
        defect.StartDefectRepair();
        defect.SetDefectStage(2);

        // 150 frames with the switch Off: no stage repaired and no completion.
        Engine.RunFrames(150);
        Assert.Equal(2, defect.activeStageIndex);
        Assert.Equal(0, repairs);

        action.TriSwitch.Value = (byte)AutoMechanicModule.SwitchMode.Run;
        // After 30 frames on Run the first 1 s interval has not run out; after 40 more it has, and
        // stage 2 drops to 1.
        Engine.RunFrames(30);
        Assert.Equal(2, defect.activeStageIndex);
        Engine.RunFrames(40);
        Assert.Equal(1, defect.activeStageIndex);
        Assert.Equal(1, repairs);
        // Two more intervals: 1 to 0, then 0 to repaired, so the defect is no longer activated and
        // three repairs are counted in all.
        Engine.RunFrames(140);
        Assert.False(defect.HasBeenActivated);
        Assert.Equal(3, repairs);
    }

    // Job 2: the pilot's cruise toggle holds the ship's velocity only while the cruise control is
    // powered; a collision with a static object switches cruising off again.
    [Fact]
    public void CruiseControlHoldsOnlyWhenPoweredAndACollisionSwitchesItOff()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 4201;
        shipObject.AddComponent<PlayerControlledShip>();
        var bumperObject = Child(shipObject, "Bumper");
        // No gravity on the bumper, so it stays where it was placed.
        bumperObject.AddComponent<Rigidbody>().useGravity = false;
        bumperObject.AddComponent<BoxCollider>();
        var repulsion = bumperObject.AddComponent<RepulsionSystem>();
        repulsion.Settings = ScriptableObject.CreateInstance<Gameplay.Repulsion.RepulsionSettings>();
        var engineObject = Child(shipObject, "Engine");
        engineObject.AddComponent<NetControllableShip>();
        var engine = engineObject.AddComponent<ShipEngine>();
        engine.PowerDrain = engineObject.AddComponent<PowerDrain>();
        var cruiseObject = Child(shipObject, "CruiseControl");
        cruiseObject.AddComponent<PhotonView>().ViewID = 4202;
        var cruise = cruiseObject.AddComponent<CruiseControlModule>();
        cruise.PowerDrain = cruiseObject.AddComponent<PowerDrain>();
        cruise.DefectSystem = cruiseObject.AddComponent<Gameplay.Defects.DefectSystem>();
        cruise.DefectSystem.AvailableDefects = new List<Gameplay.Defects.Defect>();
        cruise.VelocityLocked = new ChangeResponsiveBool();
        // The cruise module reaches the repulsion system and the engine through these fields.
        cruise.ShipRepulsion = repulsion;
        cruise.Engine = engine;
        shipObject.SetActive(true);
        Engine.RunFrames(2);

        // Unpowered, the toggle leaves the lock off.
        cruise.ToggleCruiseMode();
        Assert.False(cruise.VelocityLocked.Value);

        PowerOn(cruise.PowerDrain);
        // Powered, the same toggle turns the lock on at once, with no frame run in between.
        cruise.ToggleCruiseMode();
        Assert.True(cruise.VelocityLocked.Value);
        Engine.RunFrames(10);
        Assert.True(cruise.VelocityLocked.Value);

        var rock = new GameObject("Rock") { layer = PlayerShipCollision.STATIC_OBJECT_COLLISION_LAYER };
        // The rock's unit box spans z 0 to 1 and the bumper's −0.5 to 0.5, so they overlap on the
        // static-object layer.
        rock.transform.position = new Vector3(0, 0, 0.5f);
        rock.AddComponent<BoxCollider>();
        Engine.RunFrames(90);
        // Within 90 frames the overlap has switched cruising off.
        Assert.False(cruise.VelocityLocked.Value);
    }

    // A ship running head-on into a ship of the same mass at rest stops, and the other moves off
    // with its speed: momentum and energy are kept.
    [Fact]
    public void ShipsOfTheSameMassExchangeTheirVelocitiesInAHeadOnCollision()
    {
        // Equal masses of 1: momentum 1 × 2 = 2 before and after, and kinetic energy ½ × 1 × 2² =
        // 2 both times, so a full exchange of velocities keeps both.
        PlayerShipCollision.GetCollisionVelocities(
            Vector3.zero, new Vector3(2f, 0f, 0f), 1f,
            new Vector3(1f, 0f, 0f), Vector3.zero, 1f,
            out var shipVelocity, out var otherVelocity, out _, out _);

        Assert.Equal(Vector3.zero, shipVelocity);
        Assert.Equal(new Vector3(2f, 0f, 0f), otherVelocity);
    }

    /// <summary>
    /// The crew's ship with its jump system, helm and void drive of two engines, each with its
    /// charge lever, as the ship prefab holds them.
    /// </summary>
    static VoidDriveModule MakeVoidDrive(out VoidJumpSystem jumpSystem)
    {
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 3001;
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        jumpSystem = shipObject.AddComponent<VoidJumpSystem>();
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        var helm = Child(shipObject, "Helm").AddComponent<Helm>();
        helm.PowerDrain = helm.gameObject.AddComponent<PowerDrain>();
        helm.voidJumpLever = Child(helm.gameObject, "JumpLever").AddComponent<Lever>();
        var driveObject = Child(shipObject, "VoidDrive");
        driveObject.AddComponent<PhotonView>().ViewID = 3002;
        var drive = driveObject.AddComponent<VoidDriveModule>();
        drive.PowerDrain = driveObject.AddComponent<PowerDrain>();
        drive.parentShip = ship;
        drive.helm = helm;
        // Charge speed and jump capability are set before activation, as the drive's start-up
        // reads them.
        drive.jumpChargeSpeed = new ModifiableFloat(1f);
        drive.VoidJumpCapable = new ModifiableInt(1);
        drive.VoidApproachingDestinationSteeringModifiers = new StatMod[0];
        drive.Engines = new VoidDriveEnginePart[2];
        for (int i = 0; i < 2; i++)
        {
            var engineObject = Child(driveObject, "Engine" + i);
            engineObject.AddComponent<Animator>();
            var engine = engineObject.AddComponent<VoidDriveEnginePart>();
            engine.EngineIndex = i;
            engine.onChargingStart = engineObject.AddComponent<StudioEventEmitter>();
            engine.chargeLever = engineObject.AddComponent<Lever>();
            // Charge levers are numbered 4 and 5; any other index, such as 7, matches no engine.
            engine.chargeLever.leverIndex = 4 + i;
            drive.Engines[i] = engine;
        }
        // Activated only once both engines are in the drive's array.
        shipObject.SetActive(true);
        return drive;
    }

    // Job 1: the run's quest gives the ship its route and the session enters its first sector;
    // the pilot pulls both charge levers (a lever the drive does not have is refused), the charge
    // rises to full while the ship holds in that sector, and the jump lever starts the void jump.
    [Fact]
    public void VoidDriveChargesInTheSessionsFirstSectorAndTheJumpLeverStartsTheJump()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // Any sector left from an earlier test is exited first, and again in finally.
        SectorController.ExitSector();
        var drive = MakeVoidDrive(out var jumpSystem);
        var locations = ScriptableObject.CreateInstance<UniverseLocationContainer>();
        var questAsset = ScriptableObject.CreateInstance<Gameplay.Quests.QuestAsset>();
        questAsset.name = "QUEST-JUMP";
        questAsset.SectorAssets = new List<ScriptableObjectRef>();
        // Three sectors are registered by name in the location container and listed on the quest
        // in that order.
        foreach (var name in new[] { "SECTOR-NEAR", "SECTOR-MID", "SECTOR-FAR" })
        {
            var sector = ScriptableObject.CreateInstance<Code.Gameplay.Sector>();
            sector.name = name;
            locations.TryRegisterAsset(sector);
            questAsset.SectorAssets.Add(ScriptableObjectRef.GetReferenceImmediate(name));
        }
        QuestAssetContainer.Instance.TryRegisterAsset(questAsset);
        var spawn = new Gameplay.Quests.SpawnSector();
        var challenge = new Gameplay.Quests.ChallengeSector();
        // The quest and both sector kinds are registered with the loader here and unregistered in
        // finally.
        var loader = PELRENIX.DothCore.Assets.DyLoader.instance;
        loader.Register(questAsset);
        loader.Register(spawn);
        loader.Register(challenge);
        try
        {
            var questObject = new GameObject("SurvivorQuestManager");
            questObject.AddComponent<PhotonView>();
            var survivor = questObject.AddComponent<SurvivorQuestManager>();
            // The quest manager refers to the quest by the same name it was registered under.
            survivor.Quests.Add(GUIDUnion.Parse("QUEST-JUMP").GetAsQuestRef());
            var session = new GameSession { activeQuestManager = survivor };
            // Slot 0 is the spawn sector; LoadQuest then builds the active session's route from
            // the quest.
            session.AvailableSectors[0] = spawn;
            session.LoadQuest();
            var route = GameSessionDataManager.ActiveSession.Route;
            // The next sector's star, as its scene holds it, and the pilot's choice of it.
            var star = new GameObject("Star");
            star.AddComponent<PhotonView>().ViewID = 3003;
            route.SectorCollection.Sectors[1].mainObject = star.AddComponent<SpaceCraft>();
            // The session enters the route's first sector before a destination is chosen.
            new WelcomeSectorManager(route.SectorCollection.Sectors[0], false).Execute(null);
            // Sector 1 is chosen through the jump system's RPC to all clients.
            jumpSystem.photonView.RPC(nameof(VoidJumpSystem.SetDestinationSector), RpcTarget.All, 1);
            Engine.RunFrames(2);
            // The helm is put in piloting before any lever is pulled.
            drive.helm.SetIsPiloting(true);
            int chargeEvents = 0;
            drive.OnJumpChargeChanged += () => chargeEvents++;

            // Each engine's emitter gets the charging event, so IsActive shows which engine
            // started charging.
            foreach (var engine in drive.Engines)
                engine.onChargingStart.EventReference = EventReference.Find("event:/VoidEngine_Charging");
            drive.OnChargeLeverPulled(4);
            // Only the pulled lever's engine plays its charging sound.
            Assert.True(drive.Engines[0].onChargingStart.IsActive);
            Assert.False(drive.Engines[1].onChargingStart.IsActive);
            drive.OnChargeLeverPulled(5);
            // Lever 7 matches no engine and is refused; levers 4 and 5 together charge all
            // engines.
            drive.OnChargeLeverPulled(7);
            Assert.True(drive.IsChargingAllEngines);
            Engine.RunFrames(10);
            // After 10 frames the charge is partway, between 1% and 99%, and the change event has
            // fired.
            Assert.InRange(drive.JumpCharge, 0.01f, 0.99f);
            Assert.True(chargeEvents > 0);
            Engine.RunFrames(200);
            // 200 more frames fill the charge.
            Assert.True(drive.IsFullyCharged);

            drive.OnJumpLeverPulled();
            // The jump starts engaging on the lever pull itself, before any frame runs.
            Assert.Equal(VoidJumpStateKind.Engaging, jumpSystem.CurrentState.StateKind);
        }
        finally
        {
            loader.Unregister(questAsset);
            loader.Unregister(spawn);
            loader.Unregister(challenge);
            SectorController.ExitSector();
        }
    }

    // Job 4: a module follows its drain's power: it stays off while its defect system holds an
    // active defect, comes on once the defect is repaired and power is asked for again, and goes
    // off when its drain is switched off; its power-state listeners hear each change once.
    [Fact]
    public void AModuleTurnsOnWithItsPowerOnlyWhileItsDefectSystemCanBoot()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var moduleObject = new GameObject("Refinery");
        moduleObject.SetActive(false);
        moduleObject.AddComponent<PhotonView>().ViewID = 4301;
        var module = moduleObject.AddComponent<CellModule>();
        module.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        var defect = Child(moduleObject, "Clogged").AddComponent<Defect>();
        // A defect of one stage.
        defect.defectStages = new List<DefectStage> { new DefectStage() };
        module.DefectSystem = moduleObject.AddComponent<DefectSystem>();
        module.DefectSystem.AvailableDefects = new List<Defect> { defect };
        moduleObject.SetActive(true);
        Engine.RunFrames(2);
        var heard = new List<bool>();
        module.OnPowerStateChanged += heard.Add;
        // The repair is started, so the defect system holds an active defect before power arrives.
        defect.StartDefectRepair();

        // With power on but the defect active, the module stays off and raises no power event.
        PowerOn(module.PowerDrain);
        Assert.Equal(ModuleState.Off, module.CurrentState);
        Assert.Empty(heard);

        // OnCrypticSuccess with the defect's own cryptic repairs it; power is then requested again
        // to bring the module on.
        defect.OnCrypticSuccess(defect.cryptic);
        module.PowerDrain.RequestSetPowerState(true);
        Assert.Equal(ModuleState.On, module.CurrentState);
        // While on, the defect system's modifier effector is enabled; switching the drain off
        // disables it again.
        Assert.True(module.DefectSystem.ModifierUser.IsEffectorEnabled);

        module.PowerDrain.RequestSetPowerState(false);
        Assert.Equal(ModuleState.Off, module.CurrentState);
        Assert.False(module.DefectSystem.ModifierUser.IsEffectorEnabled);
        // Exactly one event per change: true when it came on, false when it went off.
        Assert.Equal(new[] { true, false }, heard);
    }

    // Job 4: a module without a defect system has nothing that stops it booting: it comes on with
    // its power and goes off with it.
    [Fact]
    public void AModuleWithoutADefectSystemTurnsOnAndOffWithItsPower()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var moduleObject = new GameObject("Refinery");
        moduleObject.SetActive(false);
        moduleObject.AddComponent<PhotonView>().ViewID = 4302;
        var module = moduleObject.AddComponent<CellModule>();
        module.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        moduleObject.SetActive(true);
        Engine.RunFrames(2);

        // PowerOn turns it on at once, with no frame run.
        PowerOn(module.PowerDrain);
        Assert.Equal(ModuleState.On, module.CurrentState);

        module.PowerDrain.RequestSetPowerState(false);
        Assert.Equal(ModuleState.Off, module.CurrentState);
    }
}
