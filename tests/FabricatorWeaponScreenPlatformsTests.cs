/*
 * Builds a fabricator, a weapon control screen and composite space platforms from bare GameObjects
 * and checks them through their public calls and events. Small factory helpers assemble each
 * object as the ship holds it. They keep objects inactive while wiring them and run one frame so
 * start-up has finished before a test acts. The fabricator tests trace alloy through recycle and
 * print, timed in frames at 60 to a second. The screen tests follow which weapon holds the screen
 * and what drives zoom. The platform tests add nodes and read back what each node brings.
 */
using System;
using System.Collections.Generic;
using Gameplay.CompositeWeapons;
using Gameplay.Carryables;
using Gameplay.Defects;
using Gameplay.Factory;
using Photon.Pun;
using SYSALIN.Client.Player;
using SYSALIN.Client.Player.HUD;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UI.Ping;
using UnityEngine;
using Xunit;

/// <summary>
/// The fabricator's print and recycle (gameplay job 20), the gunner's weapon
/// control screen (sysalin-core J26) and composite space platforms assembled from nodes
/// (ui-code-client-root job 49).
/// </summary>
[Collection("Engine")]
public class FabricatorWeaponScreenPlatformsTests
{
    /// <summary>
    /// Gives the object a Carrier and a socket that uses it; isInput marks a socket that takes
    /// items in, the recycle input here, rather than one that hands them out.
    /// </summary>
    static CarryablesSocket MakeSocket(GameObject go, bool isInput)
    {
        var carrier = go.AddComponent<Carrier>();
        var socket = go.AddComponent<CarryablesSocket>();
        socket._carrier = carrier;
        socket.IsInput = isInput;
        return socket;
    }

    /// <summary>
    /// The fabricator as the ship holds it: the module with its own socket, a recycle input and a
    /// print output under its socket provider, the factory logic and its networked half.
    /// </summary>
    static CarryableFactoryLogic MakeFabricator()
    {
        var go = new GameObject("Fabricator");
        // The fabricator stays inactive until every part is wired, so no component starts with a
        // socket or provider missing.
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        // The module's own output socket on the root is not in the provider's list.
        MakeSocket(go, false);
        var input = new GameObject("RecycleInput");
        input.transform.SetParent(go.transform);
        var output = new GameObject("PrintOutput");
        output.transform.SetParent(go.transform);
        var provider = go.AddComponent<CarryablesSocketProvider>();
        // The provider lists the print output first and the recycle input second; the tests read
        // them back through the logic's PrintSocket and RecycleSocket.
        provider.Sockets = new List<CarryablesSocket> { MakeSocket(output, false), MakeSocket(input, true) };
        var module = go.AddComponent<FabricatorModule>();
        // One default tier gives the module its tier 0.
        module.upgradeTiers.Add(new FabricatorModule.FabricatorTier());
        var logic = go.AddComponent<CarryableFactoryLogic>();
        logic.socketProvider = provider;
        go.AddComponent<CarryableFactoryLogicPUN>();
        go.SetActive(true);
        // One frame after activation lets start-up finish before the caller uses the logic.
        Engine.RunFrames(1);
        return logic;
    }

    /// <summary>
    /// A crate is a networked carryable with a fabrication state, which the print test reads on its
    /// copy.
    /// </summary>
    static CarryableObject MakeCrate(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<PhotonView>();
        var crate = go.AddComponent<CarryableObject>();
        go.AddComponent<CarryableFabricationState>();
        return crate;
    }

    // At tier 0 the alloy is booked after a 12 s wait, and the item leaves 12 s later.
    [Fact]
    public void RecyclingFromTheTerminalAddsTheAlloyAndHandsTheItemOn()
    {
        Engine.Reset();
        // The recycle goes through the networked half, CarryableFactoryLogicPUN, so the test runs
        // inside an offline room.
        Rooms.JoinOfflineRoom();
        var logic = MakeFabricator();
        var crate = MakeCrate("AlloyCrate");
        var container = crate.gameObject.AddComponent<AlloyContainer>();
        var input = logic.RecycleSocket;
        // The crate is inserted straight into the recycle socket, with no carry step.
        input.InsertImmediate(crate, false);
        var recycled = new List<GUIDUnion>();
        logic.OnCarryableRecycled += recycled.Add;

        // TryStartRecycle(5) starts waiting at once and gives the crate's container 5 alloy, the
        // amount later booked to the fabricator.
        logic.GetComponent<CarryableFactoryLogicPUN>().TryStartRecycle(5);
        Assert.Equal(CarryableFactoryProcessState.Waiting, logic.RecycleState);
        Assert.Equal(5, container.AlloyAmount);

        // Thirteen seconds of frames cover the 12 s wait with a second to spare: the state is
        // Finishing and the fabricator holds the 5.
        Engine.RunFrames(60 * 13);
        Assert.Equal(CarryableFactoryProcessState.Finishing, logic.RecycleState);
        Assert.Equal(5, logic.Fabricator.Alloy.Amount);
        // Another 13 s cover the finishing time: the recycle is idle, OnCarryableRecycled fired
        // once and the input socket is empty.
        Engine.RunFrames(60 * 13);
        Assert.Equal(CarryableFactoryProcessState.Idle, logic.RecycleState);
        Assert.Single(recycled);
        Assert.Null(input.Payload);
    }

    // A print pays its alloy first: paid, the copy waits in the output socket for the print time
    // and is then handed out, leaving the printer idle; unpaid, the print is called off and the copy
    // dropped.
    [Fact]
    public void APrintIsPaidInAlloyAndCalledOffWhenTheAlloyIsShort()
    {
        Engine.Reset();
        var logic = MakeFabricator();
        var original = MakeCrate("Medkit");
        // Thirty alloy in stock pays one print of 20 but not a second.
        logic.Fabricator.Alloy.Add(30);

        logic.Print(original, 20);
        Engine.RunFrames(1);
        // After one frame the copy sits in the print socket: a new object, not the original,
        // marked Printed, with 30 - 20 = 10 alloy left.
        var copy = logic.PrintSocket.Payload;
        Assert.NotNull(copy);
        Assert.NotSame(original, copy);
        Assert.Equal(CarryableFabricationState.States.Printed, copy.GetComponent<CarryableFabricationState>().State);
        Assert.Equal(10, logic.Fabricator.Alloy.Amount);
        // Ten seconds of frames cover the print time; the copy is handed out and the printer is
        // idle with nothing to print.
        Engine.RunFrames(60 * 10);
        Assert.Equal(CarryableFactoryProcessState.Idle, logic.PrintState);
        Assert.Null(logic.ObjectToPrint);
        Assert.Null(logic.PrintSocket.Payload);

        // Ten alloy is short of 20: the print is called off at once, and the stock stays at 10,
        // not charged.
        logic.Print(original, 20);
        Engine.RunFrames(1);
        Assert.Equal(CarryableFactoryProcessState.Idle, logic.PrintState);
        Assert.Null(logic.ObjectToPrint);
        Assert.Equal(10, logic.Fabricator.Alloy.Amount);
    }

    static HUD_WeaponControlScreen MakeWeaponScreen()
    {
        var hud = new GameObject("WeaponControlScreen");
        // The AmmoGizmo child is in place before the component is added, since on an active object
        // Awake runs inside AddComponent.
        new GameObject("AmmoGizmo").transform.SetParent(hud.transform);
        var screen = hud.AddComponent<HUD_WeaponControlScreen>();
        Engine.RunFrames(1);
        return screen;
    }

    [Fact]
    public void SittingAtAWeaponMakesItTheScreensWeaponAndActivatingTheScreenTogglesZoom()
    {
        Engine.Reset();
        var screen = MakeWeaponScreen();
        var turret = new GameObject("Turret").AddComponent<CompositeWeaponModule>();
        var shown = new List<bool>();
        screen.OnScreenActive += shown.Add;
        // The zoom is compared with its state before the toggle, so the test holds whichever zoom
        // the local player's weapon slot starts in.
        var slot = BetterPlayerControl.MyPlayer._weaponSlot;
        var wasZoomed = slot.IsZoomedIn;

        // Sitting at the turret makes it ActiveWeaponModule, turns the screen active, fires
        // OnScreenActive once with true and flips the zoom.
        screen.OnWeaponControlToggle(turret, true);

        Assert.Same(turret, screen.ActiveWeaponModule);
        Assert.True(screen.IsActive);
        Assert.Equal(new[] { true }, shown);
        Assert.NotEqual(wasZoomed, slot.IsZoomedIn);
    }

    // Only the weapon in control can let go of the screen; the critical-damage state drives the
    // zoom until the screen is destroyed.
    [Fact]
    public void ALeavingWeaponThatIsNotInControlIsIgnoredAndZoomFollowsCriticalDamageUntilDestroyed()
    {
        Engine.Reset();
        var screen = MakeWeaponScreen();
        var turret = new GameObject("Turret").AddComponent<CompositeWeaponModule>();
        var cannon = new GameObject("Cannon").AddComponent<CompositeWeaponModule>();
        screen.OnWeaponControlToggle(turret, true);

        // The cannon never took the screen, so its leave changes nothing; only the turret's leave
        // clears ActiveWeaponModule.
        screen.OnWeaponControlToggle(cannon, false);
        Assert.Same(turret, screen.ActiveWeaponModule);
        screen.OnWeaponControlToggle(turret, false);
        Assert.Null(screen.ActiveWeaponModule);

        var zooms = new List<bool>();
        screen.OnWeaponZoomActive += zooms.Add;
        var criticalDamage = BetterPlayerControl.GetNetworkedFates.CriticalDamageEvent;
        // The critical-damage event is raised by hand; the null-conditional invoke does nothing if
        // no handler is attached.
        criticalDamage.OnDamageState?.Invoke(true);
        Assert.Equal(new[] { true }, zooms);

        // Unity destroys the object at the end of the frame, so one frame runs before the event is
        // raised again; the zoom list must stay as it was.
        UnityEngine.Object.Destroy(screen.gameObject);
        Engine.RunFrames(1);
        criticalDamage.OnDamageState?.Invoke(false);
        Assert.Equal(new[] { true }, zooms);
    }

    /// <summary>
    /// A platform with a fixed seed on a networked object; nodes are added separately.
    /// </summary>
    static CompositeSpacePlatform MakeWreck(int seed)
    {
        var wreckObject = new GameObject("CompositeWreck");
        wreckObject.AddComponent<PhotonView>();
        var wreck = wreckObject.AddComponent<CompositeSpacePlatform>();
        wreck.Seed = seed;
        return wreck;
    }

    /// <summary>
    /// A passive node under the platform that knows its position and platform but is not yet added
    /// to it.
    /// </summary>
    static CompositeSpacePlatformNode MakeNode(CompositeSpacePlatform wreck, uint position)
    {
        var nodeObject = new GameObject("Node" + position);
        nodeObject.transform.SetParent(wreck.transform);
        var node = nodeObject.AddComponent<CompositeSpacePlatformPassiveNode>();
        node.NodePosition = position;
        node.Platform = wreck;
        return node;
    }

    [Fact]
    public void ALoadedWreckSetsUpThePingsAndDefectsOfEachNodeAdded()
    {
        Engine.Reset();
        var wreck = MakeWreck(7);
        var completed = 0;
        wreck.OnMasterConstructionComplete += () => completed++;
        // LoadStructure raises OnMasterConstructionComplete exactly once, within the call and
        // before any node exists.
        wreck.LoadStructure();
        Assert.Equal(1, completed);

        var node = MakeNode(wreck, 3);
        var beacon = new GameObject("Beacon");
        beacon.transform.SetParent(node.transform);
        var pingable = beacon.AddComponent<PingableItem>();
        var defect = new GameObject("Breach");
        defect.transform.SetParent(node.transform);
        var breach = defect.AddComponent<Defect>();
        // The beacon and breach are already children of the node when it is added, and the
        // contents read back exactly these two.
        wreck.AddNode(node);

        Assert.Same(node, wreck.GetNode(3));
        Assert.Null(wreck.GetNode(4));
        var contents = wreck.SelectNodesToSpawnWith.GetContents(wreck);
        Assert.Equal(new[] { pingable }, contents.PingableItems);
        Assert.Equal(new[] { breach }, contents.Defects);
    }

    // Each vent adds 20 to the wreck's hardware amount before the node's orbit objects take it as
    // aggro; a second node at a taken position is refused and announced to no initializer.
    [Fact]
    public void VentsRaiseTheAggroOfTheNodesOrbitObjectsAndATakenPositionIsRefused()
    {
        Engine.Reset();
        var wreck = MakeWreck(7);
        Assert.False(wreck.HasNode(0));
        // The platform starts with no node at 0; SimulateGeneration runs before the node is added.
        wreck.SimulateGeneration();

        var node = MakeNode(wreck, 0);
        node.gameObject.AddComponent<VentModule>();
        var drone = new GameObject("Drone");
        drone.transform.SetParent(node.transform);
        drone.AddComponent<PhotonView>();
        var droneOrbit = drone.AddComponent<OrbitObject>();
        // The vent adds 20 to the hardware amount before the drone's orbit object takes it, so its
        // Aggro reads 20.
        wreck.AddNode(node);
        Assert.Equal(20f, droneOrbit.Aggro);

        var second = MakeNode(wreck, 0);
        second.gameObject.AddComponent<VentModule>();
        // A second node at position 0 is refused with ArgumentException and the first stays; the
        // hardware amount stays 20, not 40, so the refused vent counted nothing.
        Assert.Throws<ArgumentException>(() => wreck.AddNode(second));
        Assert.Same(node, wreck.GetNode(0));
        Assert.Equal(20f, wreck.SelectNodesToSpawnWith.GetContents(wreck).HardwareAmount);
    }
}
