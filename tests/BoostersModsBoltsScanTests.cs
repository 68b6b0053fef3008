/*
 * Drives ship and space gameplay through real entry points inside a frame-stepped engine. Each
 * test calls Engine.Reset and Rooms.JoinOfflineRoom. It builds GameObjects while they are
 * inactive, so their components are wired before Unity calls Awake or OnEnable, then activates
 * them, advances time with Engine.RunFrames and asserts on component state. PowerOn and
 * SpawnCrewman are shared setup: the first feeds a drain from a powered reactor, the second
 * network-spawns a local crewman. The xUnit collection "Engine" keeps these tests from running in
 * parallel with the others in that collection, since they share the engine and static Photon
 * state.
 */
using Gameplay.Atmosphere;
using Gameplay.Power;
using Gameplay.Ship;
using Gameplay.Ship.VoidJump;
using System.Collections.Generic;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Ship.Views;
using SYSALIN.Ship.Modules;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

/// <summary>
/// Jobs of the ship and space part (sysalin-ship-space-game) tried again, each from its
/// entry.
/// </summary>
[Collection("Engine")]
public class BoostersModsBoltsScanTests
{
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// The ship's power system with one reactor, switched on, feeding the drain given.
    /// </summary>
    static void PowerOn(PowerDrain drain)
    {
        // Builds the chain reactor, power system, conduit, drain. The provider and the propagator
        // each attach to the system, and the drain attaches to the propagator rather than to the
        // system directly. The reactor supplies 10 units.
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectToSystem(system);
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        drain.ConnectToPowerSystem(propagator);
        // The system is switched on before the drain asks for power, so the drain's request is
        // made against a running system.
        system.RequestPowerChange(true);
        drain.RequestSetPowerState(true);
    }

    /// <summary>
    /// The local player's character in the game scene, spawned over the network.
    /// </summary>
    static SYSALIN.Game.Player.LocalPlayer SpawnCrewman()
    {
        new GameObject("GameplayManager").AddComponent<SYSALIN.Game.GameplayManager>();
        var crewObject = new GameObject("Crewman");
        // The template stays inactive so none of its components start while they are being added
        // and set up. It only serves as the object that PhotonNetwork.Instantiate clones.
        crewObject.SetActive(false);
        crewObject.AddComponent<PhotonView>();
        var locomotion = crewObject.AddComponent<CustomCharacterLocomotion>();
        crewObject.AddComponent<SYSALIN.Game.Player.PlayerParameters>();
        crewObject.AddComponent<Opsive.UltimateCharacterController.Inventory.Inventory>();
        crewObject.AddComponent<Opsive.Shared.Input.PlayerInput>();
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(crewObject.transform);
        // A single Health attribute of 100 is set up before the health component is added.
        crewObject.AddComponent<Opsive.UltimateCharacterController.Traits.AttributeManager>().Attributes =
            new[] { new Opsive.UltimateCharacterController.Traits.Attribute("Health", 100) };
        var health = crewObject.AddComponent<CustomCharacterHealth>();
        // ScriptableObject.CreateInstance makes the DefenseType in memory, with no asset file
        // behind it.
        health.DefenseType = ScriptableObject.CreateInstance<SYSALIN.Client.Combat.DefenseType>();
        var prefab = crewObject.AddComponent<SYSALIN.Game.Player.LocalPlayer>();
        prefab.Locomotion = locomotion;
        prefab.characterHealth = health;
        ((DefaultPool)PhotonNetwork.PrefabPool).ResourceCache["Crewman"] = crewObject;
        // The ResourceCache entry made above lets PhotonNetwork.Instantiate resolve "Crewman" from
        // the default pool. The cast throws if PrefabPool is some other pool type. The returned
        // clone, not the template, is the local player handed back.
        return PhotonNetwork.Instantiate("Crewman", Vector3.zero, Quaternion.identity).GetComponent<SYSALIN.Game.Player.LocalPlayer>();
    }

    // Job 3: the pilot seated at the helm presses the thruster booster key; a charged booster
    // fires and the engine is boosted.
    [Fact]
    public void ThePilotsBoosterKeyFiresAChargedBooster()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var viewBus = new GameObject("ViewEventBus").AddComponent<SYSALIN.Client.ViewEventBus>();
        // An input map is built in code with the two actions the test presses, and enabled so
        // presses register.
        var controls = new InputActionMap("InSpaceControls");
        var boostKey = controls.AddAction("ActivateThrusterBooster", InputActionType.Button);
        var forward = controls.AddAction("Forward", InputActionType.Button);
        controls.Enable();
        // The reference object returned by the cache is pointed at these two actions, which the
        // Press calls further down trigger.
        var references = InputActionReferenceCache.GetReference<InSpaceControlsInputActionMap>();
        references.ActivateThrusterBooster = InputActionReference.Create(boostKey);
        references.Forward = InputActionReference.Create(forward);

        var shipObject = new GameObject("Ship");
        // The ship stays inactive until every child and component is attached. Activating it
        // further down starts them all together, because its children are inactive in the
        // hierarchy until then.
        shipObject.SetActive(false);
        shipObject.tag = SYSALIN.Tags.SHIP_TAG_NAME;
        // These objects are not created through PhotonNetwork.Instantiate, so their ViewIDs are
        // assigned by hand. The three distinct values keep the ship, booster controller and helm
        // views apart.
        shipObject.AddComponent<PhotonView>().ViewID = 44601;
        shipObject.AddComponent<VoidJumpSystem>().photonView = shipObject.GetComponent<PhotonView>();
        var engineObject = Child(shipObject, "Engine");
        engineObject.tag = "Player Engine";
        engineObject.AddComponent<NetControllableShip>();
        var engine = engineObject.AddComponent<ShipEngine>();
        engine.PowerDrain = engineObject.AddComponent<PowerDrain>();
        var cellObject = Child(shipObject, "BoosterCell");
        cellObject.AddComponent<Cell>().room = cellObject.AddComponent<Room>();
        var controllerObject = Child(cellObject, "Boosters");
        controllerObject.AddComponent<PhotonView>().ViewID = 44602;
        controllerObject.AddComponent<ThrusterBoosterController>();
        controllerObject.AddComponent<ThrusterBoosterControllerPun>();
        var booster = Child(controllerObject, "Booster").AddComponent<ThrusterBooster>();
        // Each booster has its own drain, lever and diode on its object. This drain is the one
        // PowerOn connects later.
        booster.localPowerDrain = booster.gameObject.AddComponent<PowerDrain>();
        booster.Lever = booster.gameObject.AddComponent<Lever>();
        booster.Diode = booster.gameObject.AddComponent<Diode>();
        // A 0.5 s charge time is what the 40 frames run below must cover; the Charged assert
        // checks that they did.
        booster.TotalChargeTimeSeconds = 0.5f;
        booster.Duration = new ModifiableFloat(1f);
        var helmObject = Child(shipObject, "Helm");
        helmObject.AddComponent<PhotonView>().ViewID = 44603;
        var chair = helmObject.AddComponent<TakeoverChair>();
        shipObject.SetActive(true);
        // Power and the charge request come only after activation has had two frames to run.
        Engine.RunFrames(2);
        PowerOn(booster.localPowerDrain);
        // SendChargeState(true) asks the booster to start charging. With power on, it has to reach
        // Charged before anyone sits at the helm.
        booster.SendChargeState(true);
        Engine.RunFrames(40);
        Assert.Equal(ThrusterBoosterState.Charged, booster.State);

        var pilot = SpawnCrewman();
        var seat = pilot.Locomotion.AddAbility<SittingInChair>();
        // With the Manual start type, the ability is started by the chair's TrySitInChair and not
        // on its own.
        seat.StartType = Opsive.UltimateCharacterController.Character.Abilities.Ability.AbilityStartType.Manual;
        // The helm view's Request ownership option and the chair's carrier are set before
        // TrySitInChair; the assert after it checks that the pilot ended up seated.
        helmObject.GetComponent<PhotonView>().OwnershipTransfer = OwnershipOption.Request;
        chair._playerCarryableCarrier = helmObject.AddComponent<Gameplay.Carryables.Carrier>();
        chair.TrySitInChair();
        Assert.True(seat.IsActive);

        // Pressing Forward alone leaves the charged booster untouched, as the assert after five
        // frames shows. Only the booster key then moves it to Discharging and sets the engine's
        // SpeedBoost to 1.
        forward.Press();
        Engine.RunFrames(5);
        Assert.Equal(ThrusterBoosterState.Charged, booster.State);
        boostKey.Press();
        Engine.RunFrames(5);
        Assert.Equal(ThrusterBoosterState.Discharging, booster.State);
        Assert.Equal(1f, engine.SpeedBoost);
    }

    // Job 15: a mod put into a module's mod socket changes its stats until it is taken out again.
    [Fact]
    public void AModsStatsLastOnlyWhileItSitsInTheModSocket()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        new GameObject("CarrierOperations").AddComponent<PhotonView>().gameObject.AddComponent<CarrierOperationController>();
        var moduleObject = new GameObject("Scanner");
        // The module is built inactive so the socket's module, carrier and socket actor links are
        // set before any of them start.
        moduleObject.SetActive(false);
        moduleObject.AddComponent<PhotonView>();
        var module = moduleObject.AddComponent<CellModule>();
        module.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        var socketObject = Child(moduleObject, "ModSlot");
        socketObject.AddComponent<PhotonView>();
        var socket = socketObject.AddComponent<SYSALIN.Ship.Hull.ModSocket>();
        socket._carrier = socketObject.AddComponent<Gameplay.Carryables.Carrier>();
        socket.CarryablesSocketActor = socketObject.AddComponent<CarryablesSocketActor>();
        // Socket and socket actor point at each other: the socket holds the actor, and the actor's
        // _socket is set back to this socket.
        socket.CarryablesSocketActor._socket = socket;
        socket._module = module;
        socket.createOrbitObject = true;
        // Range starts at 100 and is passed by ref into the socket's stat collection. The test
        // reads range.Value afterwards to see what the mod did to it.
        var range = new ModifiableFloat(100f);
        socket.statCollection.RegisterStat(Gameplay.StatType.Range, ref range);
        moduleObject.SetActive(true);
        var modObject = new GameObject("LongRangeMod");
        modObject.AddComponent<PhotonView>();
        var mod = modObject.AddComponent<Gameplay.CompositeWeapons.CarryableMod>();
        // The mod carries one flat +25 on Range. The same mod is also set as the config of a
        // CompositeWeaponAttachment on its object.
        mod.Modifiers = new List<StatMod> { new StatMod((int)Gameplay.StatType.Range, StatModType.Flat, 25f, null) };
        modObject.AddComponent<Gameplay.CompositeWeapons.CompositeWeaponAttachment>().config = mod;
        Engine.RunFrames(1);

        // Worked numbers: inserting the mod adds its flat 25 to the registered range, 100 + 25 =
        // 125. Releasing it empties the socket's Payload, and range.Value returns to 100. One
        // frame runs after each call before the check.
        socket.TryInsertCarryable(mod);
        Engine.RunFrames(1);
        Assert.Equal(125f, range.Value);
        socket.TryReleaseCarryable();
        Engine.RunFrames(1);
        Assert.Null(socket.Payload);
        Assert.Equal(100f, range.Value);
    }

    // Job 35: a scenario sends a raider to investigate a point; with its prefab's movement
    // controller it flies there.
    [Fact]
    public void AScenarioInvestigateOrderFliesTheRaiderToThePoint()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The raider is assembled inactive. It gets a SpaceCraft on faction 3, a Rigidbody and an
        // NpcShipMover for motion, and an NpcAI whose behaviours are Investigate, then Idle.
        var raiderObject = new GameObject("Raider");
        raiderObject.SetActive(false);
        raiderObject.AddComponent<PhotonView>();
        var raider = raiderObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        raider.faction = 3;
        raiderObject.AddComponent<Rigidbody>();
        raiderObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var ai = raiderObject.AddComponent<Gameplay.NPC.AI.NpcAI>();
        ai.behaviours = new List<Gameplay.NPC.AI.BaseBehaviour> { new Gameplay.NPC.AI.BehInvestigate(), new Gameplay.NPC.AI.BehIdle() };
        // Movement limits: max speed 50 with acceleration 50, and max angular velocity 180 with
        // angular acceleration 360.
        ai.MovementController = new Gameplay.NPC.AI.MovementControllerHumanlike
        {
            MaxSpeed = new ModifiableFloat(50f), Acceleration = new ModifiableFloat(50f),
            MaxAngularVelocity = new ModifiableFloat(180f), AngularVelocityAcceleration = new ModifiableFloat(360f),
        };
        raiderObject.SetActive(true);
        Engine.RunFrames(1);
        // The order selects agents with a default SpaceCraftSelection and places its target in
        // Absolute mode at (0, 0, 400). The raider starts at the origin, where new GameObjects are
        // created.
        var order = new SYSALIN.Game.Scenarios.Actions.SendAICommandInvestigate
        {
            agentsToCommand = new SYSALIN.Game.Scenarios.Actions.SpaceCraftSelection(),
            positioningConfig = new SYSALIN.Game.Scenarios.Actions.PositioningConfig { PositionMode = SYSALIN.Game.Scenarios.Actions.PositioningMode.Absolute, PositionOffset = new Vector3(0, 0, 400) },
        };

        // The raider reaches the order through the ClassifierContext; the other arguments are two
        // strings and two nulls.
        order.Invoke(new SYSALIN.Game.Scenarios.Classifier.ClassifierContext("orders", "look", null, raider, null));
        Engine.RunFrames(2);
        // After two frames the AI has switched to the Investigate behaviour. The 300 frames that
        // follow must carry the raider past z = 100, a quarter of the way to the target at z =
        // 400.
        Assert.IsType<Gameplay.NPC.AI.BehInvestigate>(ai.ActiveBehaviour);
        Engine.RunFrames(300);
        Assert.True(raiderObject.transform.position.z > 100f);
    }

    // Job 39: a scanning enemy within range of the crew's ship is listed among the enemies
    // scanning it, and drops off the list once the ship is out of range.
    [Fact]
    public void AScanningEnemyListsItselfOnTheShipWhileInRange()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // A hosted game session comes first: a GameSessionManager with a new GameSession,
        // HostGameSession(null) and two frames. UnloadGameSessionScene closes it at the end.
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        host.AddComponent<GameSessionManager>().GameSession = new GameSession();
        GameSessionLoadPromise.HostGameSession(null);
        Engine.RunFrames(2);
        var shipObject = new GameObject("Player ship");
        shipObject.AddComponent<PhotonView>();
        shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        var shipScan = shipObject.AddComponent<SYSALIN.Ship.Scanning.EnemyScanComponent>();
        // The player ship sits at z = 5000, and the scanner craft stays at the origin, so the two
        // are 5000 apart.
        shipObject.transform.position = new Vector3(0, 0, 5000);
        var scoutObject = new GameObject("Scanner craft");
        scoutObject.SetActive(false);
        scoutObject.AddComponent<PhotonView>();
        var scout = scoutObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        scoutObject.AddComponent<Rigidbody>();
        scoutObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        scoutObject.AddComponent<SYSALIN.Ship.Scanning.EnemyScanComponent>();
        scoutObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ScanningEnemyController>().signatureMultiplierIncreasePerSecond = 1f;
        scoutObject.SetActive(true);
        int updates = 0;
        // updates counts how often the ship's scanner raises ScansUpdated.
        shipScan.ScansUpdated += () => updates++;

        // Worked case: at 5000 the scout is the only enemy listed as scanning, and one update has
        // fired. Moving the ship to 40000 empties the list and brings the count to 2, one event
        // for each of these two changes.
        Engine.RunFrames(10);
        Assert.Equal(new SYSALIN.Space.SpaceObjects.ISpaceCraft[] { scout }, shipScan.EnemiesScanning);
        Assert.Equal(1, updates);
        shipObject.transform.position = new Vector3(0, 0, 40000);
        Engine.RunFrames(10);
        Assert.Empty(shipScan.EnemiesScanning);
        Assert.Equal(2, updates);
        GameSessionLoadPromise.UnloadGameSessionScene();
    }

    // Job 38: a raider that turned aggressive towards the crew's ship on the master counts the
    // ship among its hostiles on the other clients too; a target gone meanwhile is passed over.
    [Fact]
    public void ARaidersAggressionReachesTheOtherClientsHostileList()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Player ship");
        // Fixed ViewIDs keep the ship and raider views distinct without PhotonNetwork.Instantiate.
        shipObject.AddComponent<PhotonView>().ViewID = 44611;
        var ship = shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        var raiderObject = new GameObject("Raider");
        raiderObject.AddComponent<PhotonView>().ViewID = 44612;
        var raider = raiderObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        int changes = 0;
        // changes counts AggressionChanged raises; only the second RPC is expected to add one.
        raider.AggressionChanged += _ => changes++;
        Engine.RunFrames(1);

        // The master's RPC as it reaches another client.
        raider.photonView.RPC(nameof(SYSALIN.Space.SpaceCraft.NotifyAggressiveTowards), RpcTarget.All, 987654);
        // The assertions follow the RPCs with no frames run, so in the offline room each RPC is
        // expected to act at once. The first one's id left Hostiles empty.
        Assert.Equal(0, raider.Hostiles.Count);
        raider.photonView.RPC(nameof(SYSALIN.Space.SpaceCraft.NotifyAggressiveTowards), RpcTarget.All, ship.GetId());
        // With the ship's id from GetId, the ship becomes the single hostile, as the same
        // instance. AggressionChanged fired once over both RPCs.
        Assert.Equal(1, raider.Hostiles.Count);
        Assert.Same(ship, raider.Hostiles[0]);
        Assert.Equal(1, changes);
    }

    // Job 24: an NPC gunner's bolts still in flight are cleared when the crew's ship leaves the
    // sector.
    [Fact]
    public void AnNpcGunnersBoltsInFlightGoWhenTheShipLeavesTheSector()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // The sector is entered before any bolt exists; leaving it later is the step whose effect
        // the test checks.
        SectorController.EnterSector(new GameSessionSector("Belt", 3));
        var synchronizerObject = new GameObject("Projectiles");
        synchronizerObject.AddComponent<PhotonView>();
        var synchronizer = synchronizerObject.AddComponent<SYSALIN.Space.Projectiles.SyncedProjectilesSynchronizer>();
        // The bolt prefab is inactive and is registered with a CloneStarObjectContainer through
        // its OrbitObject. TryRegisterAsset must return true or the test stops there. Damage 25
        // and a 5 s designated lifetime are set on it.
        var prefab = new GameObject("PROJ-NPC-BOLT-446");
        prefab.SetActive(false);
        prefab.AddComponent<PhotonView>();
        var prefabObject = prefab.AddComponent<SYSALIN.Space.OrbitObject>();
        var boltPrefab = prefab.AddComponent<SYSALIN.Space.Projectiles.SyncedProjectile>();
        boltPrefab.Damage = new ModifiableFloat(25);
        boltPrefab.HasDesignatedLifetime = true;
        boltPrefab.DesignatedLifetime = 5f;
        Assert.True(ScriptableObject.CreateInstance<ResourceAssets.CloneStarObjectContainer>().TryRegisterAsset(prefabObject));
        // The ship has 100 hit points and faction 2, and the gunner is faction 3. The ship is 400
        // from the gunner's origin position, inside its range of 500.
        var shipObject = new GameObject("Player ship") { layer = 12 };
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        ship.MaxHitPoints = new ModifiableFloat(100);
        ship.faction = 2;
        shipObject.transform.position = new Vector3(0, 0, 400);
        var gunnerObject = new GameObject("Gunner");
        gunnerObject.SetActive(false);
        gunnerObject.AddComponent<PhotonView>();
        gunnerObject.AddComponent<SYSALIN.Space.SpaceCraft>().faction = 3;
        gunnerObject.AddComponent<Rigidbody>();
        gunnerObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var gun = gunnerObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ShootingEnemyController>();
        gun.range = 500;
        // A cooldown of 100 against three frames: exactly one shot is expected, which
        // Assert.Single checks and returns.
        gun.cooldown = 100;
        // The projectile reference's guid is parsed from the same string the prefab is named with.
        gun.projectileRef = new ResourceAssets.CloneStarObjectRef { guid = GUIDUnion.Parse("PROJ-NPC-BOLT-446") };
        gunnerObject.SetActive(true);
        Engine.RunFrames(3);
        var bolt = Assert.Single(synchronizer.Projectiles);

        // After leaving the sector and three frames, the synchronizer holds no projectiles. The
        // bolt also compares equal to null, which Unity's overloaded == reports for a destroyed
        // object.
        SectorController.ExitSector();
        Engine.RunFrames(3);
        Assert.Empty(synchronizer.Projectiles);
        Assert.True(bolt == null);
        SectorController.ExitSector();
    }

    // Job 24: a gunner's bolt made to go with its shooter is gone once the gunner dies.
    [Fact]
    public void ABoltThatGoesWithItsShooterIsGoneWhenTheGunnerDies()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var synchronizerObject = new GameObject("Projectiles");
        synchronizerObject.AddComponent<PhotonView>();
        var synchronizer = synchronizerObject.AddComponent<SYSALIN.Space.Projectiles.SyncedProjectilesSynchronizer>();
        var prefab = new GameObject("PROJ-NPC-TETHERED-447");
        prefab.SetActive(false);
        prefab.AddComponent<PhotonView>();
        var prefabObject = prefab.AddComponent<SYSALIN.Space.OrbitObject>();
        var boltPrefab = prefab.AddComponent<SYSALIN.Space.Projectiles.SyncedProjectile>();
        boltPrefab.Damage = new ModifiableFloat(25);
        boltPrefab.HasDesignatedLifetime = true;
        boltPrefab.DesignatedLifetime = 5f;
        // The bolt setup matches the sector test, except DestroysWhenShooterDestroyed is set,
        // which ties the bolt's life to the gunner.
        boltPrefab.DestroysWhenShooterDestroyed = true;
        Assert.True(ScriptableObject.CreateInstance<ResourceAssets.CloneStarObjectContainer>().TryRegisterAsset(prefabObject));
        var shipObject = new GameObject("Player ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        ship.MaxHitPoints = new ModifiableFloat(100);
        ship.faction = 2;
        shipObject.transform.position = new Vector3(0, 0, 400);
        var gunnerObject = new GameObject("Gunner");
        gunnerObject.SetActive(false);
        gunnerObject.AddComponent<PhotonView>();
        var gunner = gunnerObject.AddComponent<SYSALIN.Space.SpaceCraft>();
        gunner.faction = 3;
        gunnerObject.AddComponent<Rigidbody>();
        gunnerObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.NpcShipMover>();
        var gun = gunnerObject.AddComponent<SYSALIN.Game.SpaceObjects.Controllers.ShootingEnemyController>();
        gun.range = 500;
        gun.cooldown = 100;
        gun.projectileRef = new ResourceAssets.CloneStarObjectRef { guid = GUIDUnion.Parse("PROJ-NPC-TETHERED-447") };
        gunnerObject.SetActive(true);
        Engine.RunFrames(3);
        var bolt = Assert.Single(synchronizer.Projectiles);

        // Kill is followed by two frames. Afterwards both gunner and bolt compare equal to null
        // under Unity's destroyed-object ==, and the synchronizer's list is empty.
        gunner.Kill();
        Engine.RunFrames(2);
        Assert.True(gunner == null);
        Assert.True(bolt == null);
        Assert.Empty(synchronizer.Projectiles);
    }

    // Job 19: a crewman joining late takes the ship's scan data the master sends him; data whose
    // lists do not match is passed over.
    [Fact]
    public void ALateJoinerTakesTheShipsScanData()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var host = new GameObject("GameSessionManager");
        host.AddComponent<PhotonView>();
        host.AddComponent<GameSessionManager>().GameSession = new GameSession();
        GameSessionLoadPromise.HostGameSession(null);
        Engine.RunFrames(2);
        var shipObject = new GameObject("Player ship");
        // ViewIDs 44621 for the ship and 44622 for the rock are the ids the scan data RPCs name
        // below.
        shipObject.AddComponent<PhotonView>().ViewID = 44621;
        shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>().Sector = new GameSessionSector("Belt", 3);
        var scan = shipObject.AddComponent<SYSALIN.Ship.Scanning.ScanComponent>();
        var rockObject = new GameObject("Rock");
        rockObject.AddComponent<PhotonView>().ViewID = 44622;
        var rock = rockObject.AddComponent<SYSALIN.Space.OrbitObject>();
        Engine.RunFrames(1);
        // seen combines the Visible and Scanned flags into one byte, the form each entry of the
        // RPC's flag array takes.
        var seen = (byte)(SYSALIN.Ship.Scanning.ScanFlags.Visible | SYSALIN.Ship.Scanning.ScanFlags.Scanned);

        // Worked case: two ids (44622, 44621) with one flag byte is a length mismatch, so the rock
        // still reads None. One id with one byte then gives the rock exactly Visible | Scanned. No
        // frames run between the RPCs and the checks.
        scan.photonView.RPC(nameof(SYSALIN.Ship.Scanning.ScanComponent.SetAllScanData), RpcTarget.All, new[] { 44622, 44621 }, new[] { seen });
        Assert.Equal(SYSALIN.Ship.Scanning.ScanFlags.None, scan.GetScanFlags(rock));
        scan.photonView.RPC(nameof(SYSALIN.Ship.Scanning.ScanComponent.SetAllScanData), RpcTarget.All, new[] { 44622 }, new[] { seen });
        Assert.Equal((SYSALIN.Ship.Scanning.ScanFlags)seen, scan.GetScanFlags(rock));
        GameSessionLoadPromise.UnloadGameSessionScene();
    }

    // Job 26: a crewman who spawns as the client game starts is listed once.
    [Fact]
    public void ACrewmanSpawnedAsTheGameStartsIsListedOnce()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        // ClientGame is added before the crewman spawns. After two frames, its Players must hold
        // that crewman once, as the same instance.
        var gameObject = new GameObject("ClientGame");
        gameObject.AddComponent<PhotonView>();
        var game = gameObject.AddComponent<SYSALIN.Game.ClientGame>();
        var crewman = SpawnCrewman();
        Engine.RunFrames(2);

        Assert.Same(crewman, Assert.Single(game.Players));
    }

    // A temperature rule on a module's mod turns on once its power system runs past the
    // threshold during play.
    [Fact]
    public void ATemperatureRuleTurnsOnWhenThePowerSystemHeatsPastItsThreshold()
    {
        Engine.Reset();
        new GameObject("RepeatEventScheduler").AddComponent<RepeatEventScheduler>();
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        // The atmosphere values are base temperature 20, rate 20 and optimal power 10. The module
        // is placed under the power system's object.
        system.AtmosphereValues = new AtmosphereValues { BaseTemperature = 20f, RateTemperature = 20f, OptimalPower = 10f };
        var moduleObject = Child(system.gameObject, "Scanner");
        moduleObject.SetActive(false);
        moduleObject.AddComponent<PhotonView>();
        var module = moduleObject.AddComponent<CellModule>();
        module.PowerDrain = moduleObject.AddComponent<PowerDrain>();
        moduleObject.SetActive(true);
        var mod = new StatMod((int)Gameplay.StatType.Range, StatModType.Flat, 25f, null);
        // The rule watches this module and checks every 0.5. It is set as the mod's
        // DynamicCondition before Init(mod), and rule.Destroy is called at the end.
        var rule = new CellModuleTemperatureThresholdModRule { targetCellModule = module, _attributeCheckInterval = 0.5f };
        mod.DynamicCondition = rule;
        rule.Init(mod);
        // Worked case: with RateTemperature 20 the rule is still off after 60 frames. Raising the
        // rate to 40 turns it on within the next 60 frames, with nothing else changed.
        Engine.RunFrames(60);
        Assert.False(rule.IsActive());

        system.AtmosphereValues.RateTemperature = 40f;
        Engine.RunFrames(60);
        Assert.True(rule.IsActive());
        rule.Destroy();
    }
}
