/*
 * Tests for ship and space gameplay: power, cruise control, the ship computer, shells and synced
 * bolts, status log events, scenario actions, NPC movement and targeting, build and mod sockets,
 * the fabricator's unlock pool, and build box visuals. Each test starts from Engine.Reset, and
 * most join an offline Photon room so networked calls run locally. Objects are usually built
 * inactive, wired field by field, activated, and then given a few frames before the behaviour
 * under test is triggered. Three helpers are shared: Child parents a new object, PowerOn builds a
 * running one-reactor power chain, and SpawnCrewman instantiates a crewman through Photon.
 */
using System.Collections.Generic;
using Gameplay.Power;
using Gameplay.Ship;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs of the ship and space part (sysalin-ship-space-game), each through its mended
/// gap, from its entry.
/// </summary>
[Collection("Engine")]
public class ShipJobGapsTests
{
    /// <summary>
    /// The child is returned so the caller can add components to it under the given parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// The ship's power system with one reactor, switched on, feeding the drain given.
    /// </summary>
    static PowerSystem PowerOn(PowerDrain drain)
    {
        // The chain runs reactor to system, system to conduit, and conduit to drain. The reactor
        // provides 10.
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectToSystem(system);
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        drain.ConnectToPowerSystem(propagator);
        // The system is switched on before the drain asks for power. The returned system lets a
        // test switch power off again later.
        system.RequestPowerChange(true);
        drain.RequestSetPowerState(true);
        return system;
    }

    /// <summary>
    /// The local player's character in the game scene, spawned over the network as the clone tube
    /// spawns it.
    /// </summary>
    internal static SYSALIN.Game.Player.LocalPlayer SpawnCrewman()
    {
        // The GameplayManager is created before the crewman is spawned. The crewman object stays
        // inactive, because it is the template that Photon clones, not the player itself.
        new GameObject("GameplayManager").AddComponent<SYSALIN.Game.GameplayManager>();
        var crewObject = new GameObject("Crewman");
        crewObject.SetActive(false);
        crewObject.AddComponent<PhotonView>();
        var locomotion = crewObject.AddComponent<CustomCharacterLocomotion>();
        crewObject.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        crewObject.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        crewObject.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(crewObject.transform);
        // A single "Health" attribute of 100 is given to the attribute manager before the health
        // component is added.
        crewObject.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>().Attributes =
            new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100) };
        var health = crewObject.AddComponent<CustomCharacterHealth>();
        health.DefenseType = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var prefab = crewObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        prefab.Locomotion = locomotion;
        prefab.characterHealth = health;
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = crewObject;
        return PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity).GetComponent<SYSALIN.Game.Player.LocalPlayer>();
    }

    // Job 2: cruise control holds while the module is powered and lets go when the ship's power
    // system goes off.
    [Fact]
    public void CruiseControlLetsGoWhenTheShipsPowerGoesOff()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 4401;
        shipObject.AddComponent<PlayerControlledShip>();
        var engineObject = Child(shipObject, "Engine");
        engineObject.AddComponent<NetControllableShip>();
        var engine = engineObject.AddComponent<ShipEngine>();
        engine.PowerDrain = engineObject.AddComponent<PowerDrain>();
        var cruiseObject = Child(shipObject, "CruiseControl");
        cruiseObject.AddComponent<PhotonView>().ViewID = 4402;
        var cruise = cruiseObject.AddComponent<CruiseControlModule>();
        cruise.PowerDrain = cruiseObject.AddComponent<PowerDrain>();
        // The module gets a defect system with no defects, so no defect takes part in the power
        // test.
        cruise.DefectSystem = cruiseObject.AddComponent<Gameplay.Defects.DefectSystem>();
        cruise.DefectSystem.AvailableDefects = new List<Gameplay.Defects.Defect>();
        cruise.VelocityLocked = new ChangeResponsiveBool();
        cruise.Engine = engine;
        shipObject.SetActive(true);
        Engine.RunFrames(2);

        // Power comes on only after the two startup frames, so the module begins unpowered. Cruise
        // mode is then toggled on, which locks the velocity.
        var system = PowerOn(cruise.PowerDrain);
        cruise.ToggleCruiseMode();
        Assert.True(cruise.VelocityLocked.Value);

        // With the system off, two frames are enough for the module to report itself unpowered and
        // release the lock.
        system.RequestPowerChange(false);
        Engine.RunFrames(2);
        Assert.False(cruise.Module.IsPowered);
        Assert.False(cruise.VelocityLocked.Value);
    }

    // Job 4: the ship computer re-checks its docked AI core when the ship's power comes back: a
    // core docked unpowered boots it then; a core locked in the meantime turns it off.
    [Fact]
    public void TheShipComputerRechecksItsCoreWhenThePowerReturns()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var computerObject = new GameObject("Computer");
        computerObject.SetActive(false);
        computerObject.AddComponent<PhotonView>().ViewID = 4411;
        var computer = computerObject.AddComponent<CentralShipComputerModule>();
        computer.PowerDrain = computerObject.AddComponent<PowerDrain>();
        computer.DefectSystem = computerObject.AddComponent<Gameplay.Defects.DefectSystem>();
        computer.DefectSystem.AvailableDefects = new List<Gameplay.Defects.Defect>();
        var socketObject = Child(computerObject, "CoreSocket");
        var socket = socketObject.AddComponent<SYSALIN.Ship.Hull.CarryablesSocket>();
        socket._carrier = socketObject.AddComponent<Gameplay.Carryables.Carrier>();
        // The computer carries its own 10-point provider, connected to a power system that starts
        // switched off.
        computer.powerProvider = computerObject.AddComponent<PowerProvider>();
        computer.powerProvider.PowerProvided = new ModifiableInt(10);
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        computer.powerProvider.ConnectToSystem(system);
        computerObject.SetActive(true);
        var coreObject = new GameObject("Homunculus Core");
        coreObject.AddComponent<PhotonView>().ViewID = 4412;
        var core = coreObject.AddComponent<SYSALIN.Objects.CarryableAiHomunculus>();
        coreObject.AddComponent<SYSALIN.Objects.AlwaysSpawnedItem>();
        Engine.RunFrames(2);

        // The core is docked while power is off. The core names this computer as its controller,
        // and the computer's drain stays disabled.
        socket.InsertImmediate(core, true);
        Assert.Same(computer, core.ControlComputerIfValidPayload);
        Assert.False(computer.PowerDrain.enabled);
        // The test runs 100 frames after switching on and expects the drain to be enabled by then.
        system.RequestPowerChange(true);
        Engine.RunFrames(100);
        Assert.True(computer.PowerDrain.enabled);

        // Locking the core while power is off changes nothing yet, and the drain stays enabled.
        // The lock only takes effect at the recheck when power returns, which disables the drain.
        system.RequestPowerChange(false);
        core.IsLocked = true;
        Assert.True(computer.PowerDrain.enabled);
        system.RequestPowerChange(true);
        Assert.False(computer.PowerDrain.enabled);
    }

    // Job 7: a launched shell is removed once it has flown longer than its flight time.
    [Fact]
    public void ALaunchedShellIsRemovedAfterItsFlightTime()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>().ViewID = 4421;
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        var shellObject = new GameObject("Shell");
        shellObject.AddComponent<PhotonView>().ViewID = 4422;
        var shell = shellObject.AddComponent<LegacyWeaponProjectile>();
        // A flight time of 0.5 s is used. The test expects the shell to still exist after 10
        // frames and to be destroyed within 40 more frames.
        shell.maxFlyTime = 0.5f;
        Engine.RunFrames(2);

        shell.Launch(ship, PhotonNetwork.LocalPlayer);
        Engine.RunFrames(10);
        Assert.True(shell != null);
        Engine.RunFrames(40);
        // The comparison uses Unity's overloaded equality, which reports a destroyed component as
        // null.
        Assert.True(shell == null);
    }

    // Job 21: the fabricator's alloy stock falling under the resource event's bound writes its
    // log line once.
    [Fact]
    public void AResourceStockFallingUnderItsBoundWritesTheLogLine()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var buses = new GameObject("Buses");
        buses.AddComponent<SYSALIN.Network.ModelEventBus>();
        buses.AddComponent<SYSALIN.Client.ViewEventBus>();
        var shipObject = new GameObject("Player ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>();
        shipObject.AddComponent<PlayerControlledShip>();
        shipObject.AddComponent<ShipStatus>();
        var factory = Child(shipObject, "Fabricator").AddComponent<Gameplay.Factory.CarryableFactoryLogic>();
        var resourceEvent = ScriptableObject.CreateInstance<SYSALIN.Ship.Status.ShipResourceEvent>();
        resourceEvent.resourceType = SYSALIN.Ship.Object.ResourceType.Alloys;
        resourceEvent.changeDirection = SYSALIN.Ship.Status.ShipResourceEvent.ChangeDirection.Down;
        resourceEvent.useThresholds = SYSALIN.Ship.Status.ShipResourceEvent.Thresholds.Above;
        resourceEvent.upperThreshold = 20;
        // The remembered amount is 50 and the bound is 20. The log should fire only on a downward
        // move that ends under 20.
        resourceEvent.savedAmount = 50;
        resourceEvent.maxFrequency = 0;
        resourceEvent.logEvent = true;
        resourceEvent.logMessage = "Alloys running low";
        var collection = ScriptableObject.CreateInstance<SYSALIN.Ship.Status.ShipStatusEventCollection>();
        collection.EventDefinitions = new SYSALIN.Ship.Status.AbstractShipStatusEvent[] { resourceEvent };
        var controllerObject = Child(shipObject, "Notifications");
        // The notification controller is kept inactive until its event collection is assigned.
        controllerObject.SetActive(false);
        controllerObject.AddComponent<SYSALIN.Ship.Status.ShipStatusNotificationController>().eventCollection = collection;
        controllerObject.SetActive(true);
        shipObject.SetActive(true);
        Engine.RunFrames(2);
        // ShipLogUtilities.Entries persists across tests, so the count is taken here. Only entries
        // added after this point are checked.
        int before = SYSALIN.Ship.Status.ShipLogUtilities.Entries.Count;

        // Going from 50 to 30 stays above the bound of 20, so no entry is written.
        factory.titaniumInventory.slots[0].ItemCount.Value = 30;
        Assert.Equal(before, SYSALIN.Ship.Status.ShipLogUtilities.Entries.Count);
        // Going from 30 to 10 crosses under 20. Assert.Single requires exactly one new entry,
        // carrying the event's message.
        factory.titaniumInventory.slots[0].ItemCount.Value = 10;
        Assert.Equal("Alloys running low", Assert.Single(SYSALIN.Ship.Status.ShipLogUtilities.Entries.GetRange(before, SYSALIN.Ship.Status.ShipLogUtilities.Entries.Count - before)));
    }

    // Job 24: an NPC gunner's synced bolt strikes the player ship in its path and is spent.
    [Fact]
    public void AnNpcGunnersBoltStrikesThePlayerShipInItsPath()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var synchronizerObject = new GameObject("Projectiles");
        synchronizerObject.AddComponent<PhotonView>();
        var synchronizer = synchronizerObject.AddComponent<SYSALIN.Space.Projectiles.SyncedProjectilesSynchronizer>();
        var prefab = new GameObject("PROJ-NPC-BOLT-44");
        prefab.SetActive(false);
        prefab.AddComponent<PhotonView>();
        var prefabObject = prefab.AddComponent<OrbitObject>();
        var bolt = prefab.AddComponent<SYSALIN.Space.Projectiles.SyncedProjectile>();
        bolt.Damage = new ModifiableFloat(25);
        bolt.IsDestroyedOnImpact = true;
        bolt.HasDesignatedLifetime = true;
        bolt.DesignatedLifetime = 2f;
        // The bolt prefab is registered under its name as a GUID, which the gunner's projectileRef
        // parses again below.
        Assert.True(ScriptableObject.CreateInstance<ResourceAssets.CloneStarObjectContainer>().TryRegisterAsset(prefabObject));
        var shipObject = new GameObject("Player ship") { layer = 12 };
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        ship.MaxHitPoints = new ModifiableFloat(100);
        // The ship and the gunner belong to different factions, 2 and 3. The ship sits 100 units
        // ahead of the gunner, well within its range of 500.
        ship.faction = 2;
        shipObject.AddComponent<SphereCollider>().radius = 5;
        shipObject.transform.position = new Vector3(0, 0, 100);
        var gunnerObject = new GameObject("Gunner");
        gunnerObject.SetActive(false);
        gunnerObject.AddComponent<PhotonView>();
        gunnerObject.AddComponent<SpaceCraft>().faction = 3;
        gunnerObject.AddComponent<Rigidbody>();
        gunnerObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var gun = gunnerObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ShootingEnemyController>();
        gun.range = 500;
        gun.cooldown = 10;
        gun.projectileRef = new ResourceAssets.CloneStarObjectRef { guid = GUIDUnion.Parse("PROJ-NPC-BOLT-44") };
        gunnerObject.SetActive(true);

        Engine.RunFrames(3);
        // After three frames the synchronizer tracks exactly one bolt.
        Assert.Single(synchronizer.Projectiles);
        Engine.RunFrames(40);
        // One strike does 25 damage, so hit points fall from 100 to 75. The bolt is spent on
        // impact and leaves the synchronizer's list.
        Assert.Equal(75f, ship.HitPoints);
        Assert.Empty(synchronizer.Projectiles);
    }

    // Job 26: kicking a player by name finds them among the room's players; an unknown name is
    // ignored.
    [Fact]
    public void KickingAPlayerByNameFindsThemInTheRoom()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The nickname is set before spawning so the local crewman can be found under it.
        PhotonNetwork.NickName = "Ana";
        var crewman = SpawnCrewman();
        var gameObject = new GameObject("ClientGame");
        gameObject.AddComponent<PhotonView>();
        var game = gameObject.AddComponent<SYSALIN.Game.ClientGame>();
        Engine.RunFrames(2);

        Assert.Same(crewman, game.GetPlayerByName("Ana"));
        Assert.Null(game.GetPlayerByName("nobody"));
        // Kicking an unknown name must complete without throwing. The test has no assertion after
        // it.
        game.KickPlayer("nobody");
    }

    // Job 32: a scenario action fired with no trigger (a timer's empty context) still moves the
    // running objective.
    [Fact]
    public void AnUntriggeredSetObjectiveStateActionMovesTheRunningObjective()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var data = ScriptableObject.CreateInstance<SYSALIN.Game.Scenarios.ObjectiveData>();
        data.mainMission = ScriptableObject.CreateInstance<MissionData>();
        // The objective has one mission and two sectors, and it is set Ongoing before the action
        // runs.
        var objective = new SYSALIN.Game.Scenarios.Objective
        {
            Asset = data,
            ObjectiveMissions = new List<SYSALIN.Game.Missions.Mission> { new SYSALIN.Game.Missions.Mission(data.mainMission) },
            ObjectiveSectors = new List<GameSessionSector> { new GameSessionSector("Staging", 0), new GameSessionSector("Encounter", 1) }
        };
        objective.SetState(SYSALIN.Game.Scenarios.ObjectiveState.Ongoing, false);
        try
        {
            // The ClassifierContext is created empty, as a timer would fire it with no trigger.
            // The action must still find the objective through its data asset and move it to
            // Waiting.
            new SYSALIN.Game.Scenarios.Actions.SetObjectiveState(data, SYSALIN.Game.Scenarios.ObjectiveState.Waiting)
                .Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
            Assert.Equal(SYSALIN.Game.Scenarios.ObjectiveState.Waiting, objective.State);
        }
        finally
        {
            // This runs even if an assertion fails, so the objective does not stay in the CrewGame
            // session's world encounter for later tests.
            SYSALIN.Game.Scenarios.CrewGame.Instance.Session.WorldEncounter.RemoveEncounter(objective);
        }
    }

    // Job 34: a wave that drops a crate beside its raider goes on and tracks the raider.
    [Fact]
    public void AWaveWithACrateGoesOnAndTracksItsRaider()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var container = ScriptableObject.CreateInstance<ResourceAssets.CloneStarObjectContainer>();
        // Two assets are registered: one as a SpaceCraft and the other as a
        // ClientRequestSyncObject, so only the first counts as a ship.
        foreach (var (name, isCraft) in new[] { ("SHIP-ENMY-SPAWNED", true), ("CRATE-SPAWNED", false) })
        {
            var asset = new GameObject(name);
            asset.SetActive(false);
            asset.AddComponent<PhotonView>();
            Assert.True(container.TryRegisterAsset(isCraft ? asset.AddComponent<SpaceCraft>() : asset.AddComponent<SYSALIN.Game.Scenarios.ClientRequestSyncObject>()));
        }
        var managerObject = new GameObject("Waves");
        managerObject.AddComponent<PhotonView>();
        var manager = managerObject.AddComponent<SYSALIN.Game.Scenarios.WavesSpawnManager>();
        var waves = ScriptableObject.CreateInstance<SYSALIN.Game.Scenarios.WaveCollectionData>();
        waves.waves = new List<SYSALIN.Game.Scenarios.WaveCollectionData.Wave>
        {
            new SYSALIN.Game.Scenarios.WaveCollectionData.Wave
            {
                duration = 5f,
                spawnReferences = new List<SYSALIN.Game.Scenarios.SpawnReference>
                {
                    new SYSALIN.Game.Scenarios.SpawnReference { objectRef = new ResourceAssets.CloneStarObjectRef { guid = GUIDUnion.Parse("SHIP-ENMY-SPAWNED") } },
                    new SYSALIN.Game.Scenarios.SpawnReference { objectRef = new ResourceAssets.CloneStarObjectRef { guid = GUIDUnion.Parse("CRATE-SPAWNED") } },
                },
                config = new SYSALIN.Game.Scenarios.WaveCollectionData.WaveConfig { arrivalPositioning = SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping.ArrivalPositioning.RandomlyInSector, positioningConfig = new SYSALIN.Game.Scenarios.Actions.PositioningConfig() }
            }
        };

        // One wave of 5 s spawns both assets at random places in the sector. After five frames the
        // wave counter reads 1, and the manager tracks only the single ship, not the crate.
        new SYSALIN.Game.Scenarios.Actions.WavesStart { waves = waves }.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
        Engine.RunFrames(5);
        Assert.Equal(1, waves.CurrentProgress);
        Assert.Single(manager._shipToWaveInfo);
    }

    // Job 36: a scenario's ShowHeader action puts its message on the HUD's warning banner.
    [Fact]
    public void TheShowHeaderActionPostsItsHeaderOnTheHud()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("Player ship").AddComponent<PhotonView>().gameObject.AddComponent<PlayerControlledShip>();
        SpawnCrewman();
        var hudObject = new GameObject("MainHUD");
        hudObject.SetActive(false);
        hudObject.AddComponent<UnityEngine.UIElements.UIDocument>();
        // The HUD is built inactive so its warning display and document are in place before the
        // HUD activates.
        hudObject.AddComponent<UI.MainHUD.MainHUDUI>();
        var warningsObject = Child(hudObject, "Warnings");
        var warnings = warningsObject.AddComponent<UI.MainHUD.WarningDisplay>();
        warnings.ui = warningsObject.AddComponent<UnityEngine.UIElements.UIDocument>();
        warnings.ui.visualTreeAsset = UnityEngine.UIElements.VisualTreeAsset.Load("src/UI/MainHUD/WarningDisplay.uxml");
        hudObject.SetActive(true);
        Engine.RunFrames(2);
        var banner = UnityEngine.UIElements.UQueryExtensions.Q<UI.MainHUD.WarningVE>(warnings.ui.rootVisualElement);
        var message = ScriptableObject.CreateInstance<Client.Player.Interactions.ContextInfo>();
        message.BodyText = "Reactor critical";

        // The header's body text must show on the banner at once, and the banner must be visible.
        // After 300 frames the test expects it hidden again.
        new SYSALIN.Game.Scenarios.Actions.ShowHeader { Message = message }.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext());
        Assert.Equal("Reactor critical", banner.textLabel.text);
        Assert.False(banner.ClassListContains(UI.MainHUD.WarningVE.WARNING_HIDDEN));
        Engine.RunFrames(300);
        Assert.True(banner.ClassListContains(UI.MainHUD.WarningVE.WARNING_HIDDEN));
    }

    // Job 38: an NPC ship told to move towards a point (as its collect and investigate states
    // tell it) flies towards it.
    [Fact]
    public void AnNpcShipToldToMoveTowardsAPointFliesTowardsIt()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The NumberUtil component is created before the mover is set up.
        new GameObject("NumberUtil").AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NumberUtil>();
        var npcObject = new GameObject("Raider");
        npcObject.SetActive(false);
        npcObject.transform.position = new Vector3(50, 0, 0);
        npcObject.AddComponent<PhotonView>().ViewID = 4441;
        npcObject.AddComponent<SpaceCraft>();
        npcObject.AddComponent<BoxCollider>();
        npcObject.AddComponent<Rigidbody>();
        var mover = npcObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        mover.speed = 20f;
        npcObject.SetActive(true);
        Engine.RunFrames(1);

        // The raider starts at z 0 and is sent to z 40. After 60 frames z must be between 10 and
        // 39, meaning it has moved towards the point without reaching it.
        mover.SetCommand(SYSALIN.Game.SpaceObjects.Controllers.MovementMode.MoveTowards, new Vector3(50, 0, 40));
        Engine.RunFrames(60);
        Assert.InRange(npcObject.transform.position.z, 10f, 39f);
    }

    // Job 14: pressing a weapon build box's construct button builds its module on the hull's
    // build socket, and the box is used up.
    [Fact]
    public void ConstructingAWeaponBuildBoxPutsItsModuleOnTheHullsSocket()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var turret = new GameObject("Turret");
        turret.SetActive(false);
        turret.AddComponent<PhotonView>();
        var weapon = ScriptableObject.CreateInstance<Gameplay.CompositeWeapons.CompositeWeaponData>();
        weapon.name = "WEAPON-BOX44";
        // The weapon's module prefab is the inactive turret's CompositeWeaponModule. The weapon is
        // registered in a data container so the box can resolve it.
        weapon.ModulePrefab = turret.AddComponent<Gameplay.CompositeWeapons.CompositeWeaponModule>();
        turret.AddComponent<ModuleController>();
        Assert.True(ScriptableObject.CreateInstance<ResourceAssets.CompositeWeaponDataContainer>().TryRegisterAsset(weapon));
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var shipHull = shipObject.AddComponent<SYSALIN.Ship.Hull.ShipHull>();
        shipHull.ship = shipObject.AddComponent<PlayerControlledShip>();
        shipHull.ship.myModuleLibrary = ScriptableObject.CreateInstance<ModuleLibrary>();
        var socketObject = Child(shipObject, "WeaponSocket");
        var socket = socketObject.AddComponent<SYSALIN.Ship.Hull.BuildSocket>();
        socket._carrier = socketObject.AddComponent<Gameplay.Carryables.Carrier>();
        var boxObject = new GameObject("WeaponBox");
        boxObject.AddComponent<PhotonView>();
        var box = boxObject.AddComponent<SYSALIN.Ship.Object.CompositeWeaponBuildBox>();
        box.SetData(weapon);
        // The hull is looked up or created for the player ship under id "ship44", and the build
        // socket is set on it for build mode.
        var hull = SYSALIN.Ship.Hull.Hull.GetOrCreateFromID(SYSALIN.Client.Player.Interactions.Build.PlayerType.Player, "ship44");
        hull.SetSocket(SYSALIN.Client.Player.Interactions.BuildMode.Build, socket);
        Engine.RunFrames(2);

        // One frame after the box is used, the socket must hold a module parented under it, and
        // the box itself must be destroyed.
        hull.BuildBoxInteracted(box);
        Engine.RunFrames(1);
        Assert.NotNull(socket.InstalledModule);
        Assert.Same(socket.transform, socket.InstalledModule.transform.parent);
        Assert.True(box == null);
    }

    // Job 15: a weapon mod put into a module's mod socket applies its stat mods there.
    [Fact]
    public void AWeaponModInAModSocketAppliesItsStatMods()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("CarrierOperations").AddComponent<PhotonView>().gameObject.AddComponent<CarrierOperationController>();
        var moduleObject = new GameObject("Turret");
        moduleObject.SetActive(false);
        moduleObject.AddComponent<PhotonView>();
        var module = moduleObject.AddComponent<CellModule>();
        module.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        var socketObject = Child(moduleObject, "ModSlot");
        socketObject.AddComponent<PhotonView>();
        var socket = socketObject.AddComponent<SYSALIN.Ship.Hull.ModSocket>();
        socket._carrier = socketObject.AddComponent<Gameplay.Carryables.Carrier>();
        socket.CarryablesSocketActor = socketObject.AddComponent<SYSALIN.Client.Ship.Interactions.CarryablesSocketActor>();
        // The socket actor and the socket point to each other, and the socket knows its module.
        socket.CarryablesSocketActor._socket = socket;
        socket._module = module;
        socket.createOrbitObject = true;
        var range = new ModifiableFloat(100f);
        // The range stat starts at 100 and is registered by ref in the socket's stat collection,
        // so the test reads the same value after insertion.
        socket.statCollection.RegisterStat(Gameplay.StatType.Range, ref range);
        moduleObject.SetActive(true);
        var modObject = new GameObject("LongBarrelMod");
        modObject.AddComponent<PhotonView>();
        var mod = modObject.AddComponent<Gameplay.CompositeWeapons.CarryableMod>();
        mod.Modifiers = new List<StatMod> { new StatMod((int)Gameplay.StatType.Range, StatModType.Flat, 25f, null) };
        modObject.AddComponent<Gameplay.CompositeWeapons.CompositeWeaponAttachment>().config = mod;
        Engine.RunFrames(1);

        socket.TryInsertCarryable(mod);
        Assert.Same(mod, socket.Payload);
        // The mod adds a flat 25 to range, so 100 becomes 125 once the mod is the socket's
        // payload.
        Assert.Equal(125f, range.Value);
    }

    // Job 11: items another crewman recycled reach the fabricator's shared unlock pool as the
    // same ids (kind and number), and one already in the pool is not added twice.
    [Fact]
    public void RecycledItemsFromAnotherClientJoinTheSharedUnlockPoolOnce()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var go = new GameObject("Fabricator");
        go.SetActive(false);
        go.AddComponent<PhotonView>().ViewID = 4451;
        go.AddComponent<CarryablesSocketProvider>().Sockets = new List<SYSALIN.Ship.Hull.CarryablesSocket>();
        var module = go.AddComponent<FabricatorModule>();
        go.SetActive(true);
        Engine.RunFrames(1);
        // The pool starts with one id, so that id arrives again in the RPC as a duplicate.
        module.InitializeSharedUnlockPool(new List<GUIDUnion> { new GUIDUnion(8, 5) });
        var added = new List<GUIDUnion>();
        module.SessionBasedUnlockPoolItemAdded += added.Add;

        var sent = new[] { (int)new GUIDUnion(8, 5), (int)new GUIDUnion(8, 6) };
        // In an offline room an RPC to RpcTarget.All runs locally. The ids are sent as ints
        // converted from GUIDUnion, and the handler must rebuild the same GUIDUnion values.
        module.photonView.RPC(nameof(FabricatorModule.ItemAddedToSharedUnlockPool), RpcTarget.All, sent, FabricatorModule.ItemUnlockType.Recycle);
        // Only the new id raises SessionBasedUnlockPoolItemAdded. The duplicate is neither
        // announced nor stored twice.
        Assert.Equal(new[] { new GUIDUnion(8, 6) }, added);
        Assert.Equal(new[] { new GUIDUnion(8, 5), new GUIDUnion(8, 6) }, module.SessionBasedUnlockPool);
    }

    // Job 35: a scenario orders a raider to attack the crew's ship; its attack takes the ship as
    // its gunner's target once the ship is within the weapon's range.
    [Fact]
    public void AScenarioAttackOrderPutsTheShipInTheRaidersSights()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Player ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        ship.faction = 2;
        shipObject.transform.position = new Vector3(0, 0, 300);
        var raiderObject = new GameObject("Raider");
        raiderObject.SetActive(false);
        raiderObject.AddComponent<PhotonView>();
        var raider = raiderObject.AddComponent<SpaceCraft>();
        raider.faction = 3;
        raiderObject.AddComponent<Rigidbody>();
        raiderObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var gun = raiderObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShooter>();
        // A range of 200 with a multiplier of 1 sets the distance at which the gunner takes a
        // target.
        gun.Weapons = new List<Gameplay.NPC.NpcWeapon> { new Gameplay.NPC.NpcWeapon { Range = new ModifiableFloat(200f), CanShootRangeMultiplier = 1f, FireRate = new ModifiableFloat(0f),
            ProjectileConfig = new Gameplay.NPC.NpcWeapon.ProjectileSpawnConfig(), Projectile = new ResourceAssets.MonoBehaviourRef() } };
        var ai = raiderObject.AddComponent<Gameplay.NPC.AI.NpcAI>();
        // The AI chooses between an attack behaviour and an idle behaviour, and the attack order
        // should switch it to attack.
        ai.behaviours = new List<Gameplay.NPC.AI.BaseBehaviour> { new Gameplay.NPC.AI.BehAttackTarget(), new Gameplay.NPC.AI.BehIdle() };
        raiderObject.SetActive(true);
        Engine.RunFrames(1);
        var order = new SYSALIN.Game.Scenarios.Actions.SendAICommandAttack
        {
            agentsToCommand = new SYSALIN.Game.Scenarios.Actions.SpaceCraftSelection(),
            target = new SYSALIN.Client.Utils.CsObjectReference { compareMethod = SYSALIN.Client.Utils.CsObjectReference.Comparison.Faction, faction = 2 },
        };

        // The order selects targets by faction 2, the crew ship, and carries the raider in the
        // context as the agent.
        order.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext("orders", "raid", null, raider, null));
        Engine.RunFrames(2);
        Assert.IsType<Gameplay.NPC.AI.BehAttackTarget>(ai.ActiveBehaviour);
        // The ship is 300 away, beyond the range of 200, so the attack behaviour runs without a
        // gunner target.
        Assert.Null(gun.TargetSpaceObject);
        // Moving the raider to z 150 leaves the ship 150 away, inside 200. Two frames later the
        // ship becomes the gunner's target.
        raiderObject.transform.position = new Vector3(0, 0, 150);
        Engine.RunFrames(2);
        Assert.Same(ship, gun.TargetSpaceObject);
    }

    // The computer's power slider, disabled and enabled again, still follows the ship's power.
    [Fact]
    public void ThePowerSliderFollowsTheShipsPowerAfterItIsEnabledAgain()
    {
        Engine.Reset();
        var computerObject = new GameObject("Computer");
        computerObject.AddComponent<PhotonView>();
        var computer = computerObject.AddComponent<CentralShipComputerModule>();
        var sliderObject = new GameObject("PowerSlider");
        sliderObject.SetActive(false);
        var slider = sliderObject.AddComponent<CentralShipComputerPowerSlider>();
        slider.myModule = computer;
        sliderObject.SetActive(true);
        Engine.RunFrames(1);

        // The slider is disabled and enabled again to check it still follows the ship's power
        // after being re-enabled.
        sliderObject.SetActive(false);
        sliderObject.SetActive(true);
        // With power off the angle reads 0. Switching power on through
        // ShipNetworkAuthorityController moves it to 360.
        Assert.Equal(0f, computer.PowerSliderAngle);
        SYSALIN.Ship.ShipNetworkAuthorityController.SetPowerState(true);
        Assert.Equal(360f, computer.PowerSliderAngle);
    }

    // A build box starting to construct shows its own timeline and plays the construct timeline on
    // it.
    [Fact]
    public void AConstructingBuildBoxPlaysItsOwnConstructTimeline()
    {
        Engine.Reset();
        var boxObject = new GameObject("BuildBox");
        boxObject.SetActive(false);
        var actor = boxObject.AddComponent<Client.Ship.Actor.BuildBoxActor>();
        actor.buildBoxVisualSettings = ScriptableObject.CreateInstance<VFX.BuildBoxVisualSettings>();
        actor.buildBoxVisualSettings.meshSetup.buildBoxMesh = Child(boxObject, "BoxMesh");
        var timelineObject = Child(boxObject, "Timeline");
        timelineObject.SetActive(false);
        timelineObject.AddComponent<UnityEngine.Playables.PlayableDirector>();
        actor._timelineInstance = timelineObject.AddComponent<BuildBoxTimelineController>();
        actor._timelineInstance.timelineAsset = new List<UnityEngine.Timeline.TimelineAsset>();
        // The controller gets four timeline assets, one for each index the controller may pick.
        for (int i = 0; i < 4; i++)
        {
            actor._timelineInstance.timelineAsset.Add(ScriptableObject.CreateInstance<UnityEngine.Timeline.TimelineAsset>());
        }

        // The constructing state must activate the timeline object and play the third asset, index
        // 2, on its director.
        actor.SetRenderState(Client.Ship.Actor.BuildBoxRenderState.Constructing);

        Assert.True(timelineObject.activeSelf);
        Assert.Same(actor._timelineInstance.timelineAsset[2], actor._timelineInstance.Director.playableAsset);
        Assert.Equal(UnityEngine.Playables.PlayState.Playing, actor._timelineInstance.Director.state);
    }
}
