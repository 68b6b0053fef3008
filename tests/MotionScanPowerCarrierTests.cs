using System.Collections.Generic;
using Gameplay.Carryables;
using Gameplay.Factory;
using Gameplay.Power;
using Gameplay.SpacePlatforms;
using Gameplay.TacticalTargeting;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Scanning;
using UI.Fabricator;
using UI.LoadoutTerminal;
using UI.ObjectMarker;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs 7 to 20 from their entries: the moving ship, the void jump, the scan that locks
/// a target, the battery as a power provider, breaker trips and switches, powered devices, the
/// carrier, the fabricator's print request.
/// </summary>
[Collection("Engine")]
public class MotionScanPowerCarrierTests
{
    // Job 7: a velocity given to the ship moves it through its synced body on the fixed step, the
    // platform's velocity then follows the body, and a teleport moves the body with the ship.
    [Fact]
    public void TheShipMovesByTheVelocityGivenAndATeleportHolds()
    {
        Engine.Reset();
        var ship = new GameObject("Ship");
        var platform = ship.AddComponent<MovingSpacePlatform>();
        platform.syncedRigidBody = new GameObject("ShipBody").AddComponent<Rigidbody>();
        Engine.RunFrames(2);

        platform.SetVelocity(new Vector3(0, 0, 5), Vector3.zero);
        float start = Time.fixedTime;
        Engine.RunFrames(60);
        float travelled = ship.transform.position.z;
        Assert.InRange(travelled, 5f * (Time.fixedTime - start) - 0.2f, 5f * (Time.fixedTime - start) + 0.2f);
        Assert.Equal(new Vector3(0, 0, 5), platform.currentVelocity);

        platform.syncedRigidBody.AddForce(new Vector3(0, 0, -5), ForceMode.VelocityChange);
        platform.Teleport(new Vector3(100, 0, 0), Quaternion.identity);
        Engine.RunFrames(5);
        Assert.Equal(new Vector3(100, 0, 0), ship.transform.position);
        Assert.Equal(Vector3.zero, platform.currentVelocity);
    }

    // Job 7: on a client the ship takes the velocity the master syncs and flies on with it.
    [Fact]
    public void AClientsShipFliesOnWithTheVelocityTheMasterSyncs()
    {
        Engine.Reset();
        var ship = new GameObject("Ship");
        ship.SetActive(false);
        ship.AddComponent<PhotonView>();
        var platform = ship.AddComponent<MovingSpacePlatform>();
        platform.syncedRigidBody = new GameObject("ShipBody").AddComponent<Rigidbody>();
        var sync = ship.AddComponent<MovingSpacePlatformPun>();
        ship.SetActive(true);
        Engine.RunFrames(1);
        Assert.False(PhotonNetwork.IsMasterClient);

        sync.OnPhotonSerializeView(new PhotonStream(false, new object[] { Vector3.zero, Quaternion.identity, new Vector3(4, 0, 0), Vector3.zero, Vector3.zero }), default);
        Engine.RunFrames(30);

        Assert.Equal(new Vector3(4, 0, 0), platform.currentVelocity);
        Assert.True(ship.transform.position.x > 1f);
    }

    // Job 8: an interdicted jump whose crew releases the braking switch aligns on the sector it
    // has locked, approaches it and, after the approach time, spins up the jump again.
    [Fact]
    public void AnInterdictedJumpAlignsApproachesAndSpinsUpAgain()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 3201;
        var platform = shipObject.AddComponent<MovingSpacePlatform>();
        platform.syncedRigidBody = new GameObject("ShipBody").AddComponent<Rigidbody>();
        var jumpSystem = shipObject.AddComponent<Gameplay.Ship.VoidJump.VoidJumpSystem>();
        jumpSystem.photonView = shipObject.GetComponent<PhotonView>();
        jumpSystem.PlayerShipPlatform = platform;
        jumpSystem.PowerCoordinationSystem = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        shipObject.SetActive(true);
        Engine.RunFrames(1);

        jumpSystem.ExitVectorSet(true);
        for (int i = 0; i < 60 * 30 && !(jumpSystem.ActiveState is Gameplay.Ship.VoidJump.VoidJumpInterdiction); i++)
        {
            Engine.RunFrame();
        }
        Assert.IsType<Gameplay.Ship.VoidJump.VoidJumpInterdiction>(jumpSystem.ActiveState);
        jumpSystem.LockedOnSector = new GameObject("Destination").AddComponent<Gameplay.Ship.VoidJump.VoidSpaceSector>();
        jumpSystem.SendSignal(VoidJumpSignal.BreakingSwitchReleased);
        Engine.RunFrames(5);
        Assert.IsType<Gameplay.Ship.VoidJump.VoidJumpApproachingDestination>(jumpSystem.ActiveState);

        Engine.RunFrames(60 * 7);
        Assert.IsType<Gameplay.Ship.VoidJump.VoidJumpSpinningUp>(jumpSystem.ActiveState);
    }

    // Job 9: with the lock ability on, a finished tactical scan locks the scanned object into the
    // ship's next free slot; the clear ability lets every lock go.
    [Fact]
    public void AFinishedScanLocksTheScannedObject()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<SYSALIN.Space.PlayerControlledShip>();
        ship.faction = 2;
        var lockObject = new GameObject("TargetLocks");
        lockObject.transform.SetParent(shipObject.transform);
        lockObject.AddComponent<PhotonView>();
        var locks = lockObject.AddComponent<SYSALIN.Ship.TargetLocking.TargetLockComponent>();
        var helm = new GameObject("Helm");
        helm.transform.SetParent(shipObject.transform);
        var helmModule = helm.AddComponent<SYSALIN.Ship.Modules.Helm>();
        var scannerObject = new GameObject("Scanner");
        scannerObject.AddComponent<PhotonView>();
        var scanner = scannerObject.AddComponent<ScanComponent>();
        var nodeObject = new GameObject("Wreck");
        nodeObject.transform.position = new Vector3(0, 0, 100);
        nodeObject.AddComponent<PhotonView>().ViewID = 2101;
        var target = nodeObject.AddComponent<ScanNode>();
        target.faction = 3;
        target.isTargetable = true;
        Engine.RunFrames(2);
        var marker = new OrbitObjectMarker { AssociatedOrbitObject = target, Affiliation = ObjectMarkerData.EAffiliation.Neutral };
        var lockAbility = new TacticalLock
        {
            targetLockComponent = locks,
            helm = helmModule,
            lockingTargets = ObjectMarkerData.EAffiliation.Neutral,
            lookedMarker = marker,
        };
        var scan = new TacticalScan
        {
            scanComponent = scanner,
            lookedMarker = marker,
            ScanningLoopReference = FMODUnity.EventReference.Find("event:/SFX/ScanLoop"),
            ScanSuccesReference = FMODUnity.EventReference.Find("event:/SFX/ScanSuccess"),
        };

        lockAbility.AbilityStarted();
        scan.ActionPerformed(default);
        Engine.RunFrames(160);
        scan.Update();

        Assert.True(scanner.IsScanned(target));
        Assert.Same(target, locks.TargetLocks[0].TargetObject);

        new ClearTacticalTargets { targetLockComponent = locks, helm = helmModule }.AbilityStarted();
        Assert.Equal(0, locks.GetLockAmount());
    }

    // Job 10: a battery's provider has no power system of its own: it starts, and its charge
    // reaches the socket that takes it.
    [Fact]
    public void ABatteryWithoutASystemStartsAndFeedsTheSocketItIsIn()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var go = new GameObject("BatterySocket");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var socket = go.AddComponent<PowerProvidingSocket>();
        socket._carrier = go.AddComponent<Carrier>();
        socket.PowerProvided = new IntModifier();
        socket.isProvidingPower = true;
        go.SetActive(true);
        var batteryObject = new GameObject("Battery");
        batteryObject.SetActive(false);
        batteryObject.AddComponent<PhotonView>();
        var battery = batteryObject.AddComponent<CarryableObject>();
        var provider = batteryObject.AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(5);
        provider.powerProvidedExternallyBlocked = true;
        batteryObject.SetActive(true);
        Engine.RunFrames(2);

        socket.TryInsertCarryable(battery);
        Assert.Equal(5, socket.PowerProvided.Amount);
        provider.PowerProvided.SetBaseValue(3);

        Assert.Equal(3, provider.PowerProvided.Value);
        Assert.False(provider.IsExternallyBlocked());
        Assert.Equal(3, socket.PowerProvided.Amount);
        Assert.Null(provider.ConnectedToSystem);
    }

    /// <summary>
    /// A protected power system on a moving platform, its breakers carrying its power type, as
    /// the ship prefab holds them; the random forced break is out of reach.
    /// </summary>
    static ProtectedPowerSystem MakeProtectedSystem(int breakerCount, float breakTime)
    {
        var ship = new GameObject("Ship");
        ship.SetActive(false);
        ship.AddComponent<PhotonView>();
        ship.AddComponent<MovingSpacePlatform>().syncedRigidBody = ship.AddComponent<Rigidbody>();
        var systemObject = new GameObject("Power");
        systemObject.transform.SetParent(ship.transform);
        systemObject.AddComponent<PhotonView>();
        var system = systemObject.AddComponent<ProtectedPowerSystem>();
        system.PowerBreakerConfig = ScriptableObject.CreateInstance<PowerBreakerConfig>();
        system.PowerBreakerConfig.BreakTime = breakTime;
        system.BreakerTemperatureShiftSpeed = new ModifiableFloat(1f);
        system.NextBreakTemperature = 10f;
        system.OnSystemForcedShutdown = new UnityEngine.Events.UnityEvent();
        system.OnBreakerFlipDown = new UnityEngine.Events.UnityEvent();
        for (int i = 0; i < breakerCount; i++)
        {
            var breaker = new GameObject("Breaker" + i).AddComponent<PowerBreaker>();
            breaker.PowerSystem = system;
            breaker.BreakerDiode = breaker.gameObject.AddComponent<SYSALIN.Client.Ship.Views.Diode>();
            breaker.Powers.Add(system.PowerType);
            breaker.isOn = true;
            system.Breakers.Add(breaker);
        }
        ship.SetActive(true);
        return system;
    }

    // Job 11: a breaker that overheats flips down and the master tells every client of the forced
    // shutdown; the ship's status events hear both.
    [Fact]
    public void ATrippedBreakerFlipsDownAndForcesTheShutdownOnEveryClient()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var system = MakeProtectedSystem(1, 1f);
        int flipped = 0, shutdowns = 0;
        system.OnBreakerFlipDown.AddListener(() => flipped++);
        system.OnSystemForcedShutdown.AddListener(() => shutdowns++);

        for (int i = 0; i < 100 && system.Breakers[0].isOn; i++)
        {
            system.FixedUpdate();
        }

        Assert.False(system.Breakers[0].isOn);
        Assert.Equal(1, flipped);
        Assert.Equal(1, shutdowns);
    }

    // Job 11: a crew member flips a breaker down at once; flipping it up goes through the master,
    // which switches it on for everyone; with every breaker on, the change is refused.
    [Fact]
    public void FlippingABreakerGoesThroughTheSystemsRules()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var system = MakeProtectedSystem(2, 1000f);
        var breaker = system.Breakers[1];

        breaker.IsOn.Set(false);
        Assert.False(breaker.isOn);
        breaker.IsOn.Set(true);
        Assert.True(breaker.isOn);

        system.PowerBreakerConfig.AllowBreakerChange = false;
        breaker.IsOn.Set(false);
        Assert.True(breaker.isOn);
    }

    // Job 12: a lamp wired to the grid before the power comes lights once its drain is switched
    // on, stays lit while its draw is within what the system makes, and goes dark at shutdown.
    [Fact]
    public void APoweredLampStaysLitWhileItsDrawFitsAndGoesDarkAtShutdown()
    {
        Engine.Reset();
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectedToSystem = system;
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        var lampObject = new GameObject("Lamp");
        var drain = lampObject.AddComponent<PowerDrain>();
        drain.PowerWanted = new ModifiableInt(4);
        var lamp = lampObject.AddComponent<SpacePlatformPoweredObject>();
        lamp.PowerDrain = drain;
        lamp.onPoweredOn = new UnityEngine.Events.UnityEvent();
        lamp.onPoweredOff = new UnityEngine.Events.UnityEvent();
        Engine.RunFrames(2);
        drain.cell = propagator;

        system.RequestPowerChange(true);
        drain.RequestSetPowerState(true);
        Assert.True(propagator.IsOn.Get());
        Assert.True(lamp.powered);
        Assert.Equal(4, system.PowerUsed());

        system.RequestPowerChange(false);
        Assert.False(lamp.powered);
    }

    [Fact]
    public void ASwitchPowerObjectiveOverAllItsObjectsCompletesOnlyOnceTheLastIsPowered()
    {
        Engine.Reset();
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectedToSystem = system;
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        var platform = new GameObject("Platform");
        platform.AddComponent<PhotonView>();
        platform.AddComponent<SYSALIN.Space.OrbitObject>();
        var drains = new List<PowerDrain>();
        for (var i = 0; i < 2; i++)
        {
            var engineObject = new GameObject("Engine" + i);
            engineObject.transform.SetParent(platform.transform);
            var drain = engineObject.AddComponent<PowerDrain>();
            drain.PowerWanted = new ModifiableInt(4);
            var engine = engineObject.AddComponent<SpacePlatformPoweredObject>();
            engine.PowerDrain = drain;
            engine.onPoweredOn = new UnityEngine.Events.UnityEvent();
            engine.onPoweredOff = new UnityEngine.Events.UnityEvent();
            drains.Add(drain);
        }
        Engine.RunFrames(2);
        drains.ForEach(d => d.cell = propagator);
        system.RequestPowerChange(true);
        var objective = new SYSALIN.Game.Missions.SwitchPowerObject
        {
            target = new SYSALIN.Client.Utils.CsObjectReference { compareMethod = SYSALIN.Client.Utils.CsObjectReference.Comparison.Any },
            targetScope = SYSALIN.Game.Missions.SwitchPowerObject.ObjectScope.All
        };
        objective.Run();

        drains[0].RequestSetPowerState(true);
        Assert.False(objective.IsComplete);
        drains[1].RequestSetPowerState(true);
        Assert.True(objective.IsComplete);
    }

    // Job 19: on the host a hand takes a crate at once (its listeners hear it come), ejects it
    // with a velocity (they hear it leave) and, empty, has nothing more to let go of.
    [Fact]
    public void TheHostsCarrierTakesAndEjectsACrateAndTellsItsListeners()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hand = new GameObject("Hand");
        hand.AddComponent<PhotonView>();
        var carrier = hand.AddComponent<Carrier>();
        var crateObject = new GameObject("Crate");
        crateObject.AddComponent<PhotonView>();
        var crate = crateObject.AddComponent<CarryableObject>();
        var body = crateObject.GetComponent<Rigidbody>() ?? crateObject.AddComponent<Rigidbody>();
        Engine.RunFrames(1);
        var acquired = new List<CarryableObject>();
        var removed = new List<CarryableObject>();
        var payloads = new List<CarryableObject>();
        carrier.OnAcquireCarryable += (_, c, __) => acquired.Add(c);
        carrier.OnRemoveCarryable += (_, c) => removed.Add(c);
        carrier.PayloadChanged += payloads.Add;

        bool inserted = false;
        carrier.TryInsertCarryable(crate).Done(() => inserted = true);
        Assert.True(inserted);
        Assert.Same(crate, carrier.Payload);
        Assert.Equal(new[] { crate }, acquired);

        carrier.TryEjectCarryable(new Vector3(0, 3, 1));
        Assert.Null(carrier.Payload);
        Assert.Equal(new Vector3(0, 3, 1), body.velocity);
        Assert.Equal(new[] { crate }, removed);

        carrier.TryReleaseCarryable();
        Assert.Equal(new[] { crate }, removed);
        Assert.Equal(new CarryableObject[] { crate, null }, payloads);
    }

    // Job 20: a print asked on the fabricator reaches the master, which prints the object the
    // scene knows by its id into the output socket and takes its alloy; an unknown id prints
    // nothing.
    [Fact]
    public void APrintRequestReachesTheMasterWhichPrintsTheItemAndTakesItsAlloy()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var terminalObject = new GameObject("FabricatorTerminal");
        terminalObject.AddComponent<FabricatorTerminal>().enabled = false;
        var logic = MakeFabricator();
        logic.Fabricator.Alloy.Add(30);
        var medkit = new GameObject("Medkit");
        medkit.AddComponent<PhotonView>();
        medkit.AddComponent<CarryableObject>();
        medkit.AddComponent<CarryableFabricationState>();
        var guid = new GUIDUnion(4, 77);
        medkit.AddComponent<CarryableObjectInfo>().Guid = guid;
        ItemRevealer.SetItemCraftRules(guid, new CraftingRules { Creation = new ResourceCurrency(SYSALIN.Ship.Object.ResourceType.Alloys, 20) });
        var pun = logic.GetComponent<CarryableFactoryLogicPUN>();

        pun.TryStartPrint(new PurchasableItem { GUID = new GUIDUnion(4, 78) }, 20);
        Assert.Equal(CarryableFactoryProcessState.Idle, logic.PrintState);
        Assert.Equal(30, logic.Fabricator.Alloy.Amount);

        pun.TryStartPrint(new PurchasableItem { GUID = guid }, 20);
        Assert.Equal(CarryableFactoryProcessState.Waiting, logic.PrintState);
        Assert.Equal("Medkit(Clone)", logic.PrintSocket.Payload.name);
        Assert.Equal(10, logic.Fabricator.Alloy.Amount);
        Assert.Equal(guid.GetAsArray(), pun.currentlyPrintingObjectId);
    }

    /// <summary>
    /// The fabricator as the ship holds it: the module with a recycle input and a print output
    /// under its socket provider, the factory logic and its networked half.
    /// </summary>
    // Find 79: a carrying condition activated again after Deactivate hears a drop once.
    [Fact]
    public void ACarryingConditionActivatedAgainHearsADropOnce()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var socket = MakeSocket(new GameObject("Socket"), true);
        var crateObject = new GameObject("Crate");
        crateObject.AddComponent<PhotonView>();
        var crate = crateObject.AddComponent<CarryableObject>();
        Engine.RunFrames(1);
        var condition = new SYSALIN.Game.Scenarios.Conditions.CarryableHandling
        {
            carrierRequired = new SYSALIN.Client.Utils.CsObjectReference { compareMethod = SYSALIN.Client.Utils.CsObjectReference.Comparison.Any },
            action = SYSALIN.Game.Scenarios.Conditions.CarryableHandling.HandlingAction.Dropped,
            classifierOwner = ScriptableObject.CreateInstance<ClassifierData>()
        };
        var changes = 0;
        condition.OnConditionChanged += (_, __, ___) => changes++;
        condition.Activate();
        condition.Deactivate(true);
        condition.Activate();

        socket.TryInsertCarryable(crate);
        socket.TryEjectCarryable(Vector3.up);

        Assert.Equal(1, changes);
    }

    // Find 88: a client that hears the same payload again within the 0.1 s adjust puts its
    // collider back as it was, not as a trigger.
    [Fact]
    public void AReceivedPayloadHeardTwiceQuicklyKeepsItsColliderSolid()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hand = new GameObject("Hand");
        hand.AddComponent<PhotonView>();
        var carrier = hand.AddComponent<Carrier>();
        var crateObject = new GameObject("Crate");
        var view = crateObject.AddComponent<PhotonView>();
        view.ViewID = 5001;
        crateObject.AddComponent<CarryableObject>();
        var collider = crateObject.AddComponent<BoxCollider>();
        Engine.RunFrames(1);

        carrier.OnPhotonSerializeView(new PhotonStream(false, new object[] { view.ViewID }), default);
        carrier.OnPhotonSerializeView(new PhotonStream(false, new object[] { -1 }), default);
        carrier.OnPhotonSerializeView(new PhotonStream(false, new object[] { view.ViewID }), default);
        Assert.True(collider.isTrigger);
        Engine.RunFrames(30);

        Assert.False(collider.isTrigger);
    }

    static CarryableFactoryLogic MakeFabricator()
    {
        var go = new GameObject("Fabricator");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        var output = new GameObject("PrintOutput");
        output.transform.SetParent(go.transform);
        var input = new GameObject("RecycleInput");
        input.transform.SetParent(go.transform);
        var provider = go.AddComponent<CarryablesSocketProvider>();
        provider.Sockets = new List<CarryablesSocket> { MakeSocket(output, false), MakeSocket(input, true) };
        var module = go.AddComponent<SYSALIN.Ship.Modules.FabricatorModule>();
        module.upgradeTiers.Add(new SYSALIN.Ship.Modules.FabricatorModule.FabricatorTier());
        var logic = go.AddComponent<CarryableFactoryLogic>();
        logic.socketProvider = provider;
        go.AddComponent<CarryableFactoryLogicPUN>();
        go.SetActive(true);
        Engine.RunFrames(1);
        return logic;
    }

    static CarryablesSocket MakeSocket(GameObject go, bool isInput)
    {
        go.AddComponent<PhotonView>();
        var carrier = go.AddComponent<Carrier>();
        var socket = go.AddComponent<CarryablesSocket>();
        socket._carrier = carrier;
        socket.IsInput = isInput;
        return socket;
    }
}
