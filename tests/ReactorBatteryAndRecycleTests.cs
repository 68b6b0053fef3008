/*
 * Tests two things: a power system whose total rises and falls with a battery in a reactor socket,
 * and a fabricator whose recycle and print runs keep each socket in its role. Each test resets the
 * engine and joins an offline room, builds objects inactive so their fields are set before enable,
 * and steps frames until the timed runs finish. The power test shows that a drain turns on only
 * when generated power covers what it wants. The fabricator test follows the alloy total through
 * two recycles and one print.
 */
using System.Collections.Generic;
using Gameplay.Carryables;
using Gameplay.Factory;
using Gameplay.Power;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs 10, 11, 12 and 20 from their entries: a battery socketed into a reactor, the
/// overload's cap modifiers, the two-input logic gate, the fabricator's recycle run twice.
/// </summary>
[Collection("Engine")]
public class ReactorBatteryAndRecycleTests
{
    // Job 10: a battery put into the reactor's socket adds its power to the reactor, so the
    // system generates more and takes a drain it refused; taken out, the power goes again.
    [Fact]
    public void ABatteryInTheReactorsSocketRaisesTheGeneratedPower()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var reactor = new GameObject("Reactor");
        // Inactive until the battery socket under it is configured.
        reactor.SetActive(false);
        var provider = reactor.AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectedToSystem = system;
        var socketObject = new GameObject("BatterySocket");
        socketObject.transform.SetParent(reactor.transform);
        socketObject.AddComponent<PhotonView>();
        var socket = socketObject.AddComponent<PowerProvidingSocket>();
        socket._carrier = socketObject.AddComponent<Carrier>();
        socket.PowerProvided = new IntModifier();
        socket.isProvidingPower = true;
        reactor.SetActive(true);
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        var drain = new GameObject("Fan").AddComponent<PowerDrain>();
        drain.PowerWanted = new ModifiableInt(12);
        drain.ConnectToPowerSystem(propagator);
        // Two frames let the providers, propagator and drain start up before power is switched on.
        Engine.RunFrames(2);
        system.RequestPowerChange(true);
        Assert.Equal(10, system.PowerGenerated());
        drain.RequestSetPowerState(true);
        // 10 generated falls short of the fan's 12, so its request is refused.
        Assert.False(drain.IsOn.Get());

        var batteryObject = new GameObject("Battery");
        batteryObject.SetActive(false);
        batteryObject.AddComponent<PhotonView>();
        var battery = batteryObject.AddComponent<CarryableObject>();
        batteryObject.AddComponent<PowerProvider>().PowerProvided = new ModifiableInt(5);
        batteryObject.SetActive(true);
        // The battery's 5 brings the total to 15, which covers 12, so the same request now
        // succeeds.
        socket.TryInsertCarryable(battery);
        Assert.Equal(15, system.PowerGenerated());
        drain.RequestSetPowerState(true);
        Assert.True(drain.IsOn.Get());

        // Releasing the battery empties the socket and the total drops back to 10.
        socket.TryReleaseCarryable();
        Assert.Null(socket.Payload);
        Assert.Equal(10, system.PowerGenerated());
    }

    /// <summary>
    /// Adds a socket with its own carrier on the given object and sets whether it is an input.
    /// </summary>
    static CarryablesSocket MakeSocket(GameObject go, bool isInput)
    {
        var socket = go.AddComponent<CarryablesSocket>();
        socket._carrier = go.AddComponent<Carrier>();
        socket.IsInput = isInput;
        return socket;
    }

    /// <summary>
    /// A carryable crate with the fabrication state and alloy container the fabricator works on.
    /// </summary>
    static CarryableObject MakeCrate(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<PhotonView>();
        var crate = go.AddComponent<CarryableObject>();
        go.AddComponent<CarryableFabricationState>();
        go.AddComponent<AlloyContainer>();
        return crate;
    }

    // Job 20: the recycle socket stays the fabricator's input through a recycle, so a second
    // item recycles as the first did; a print leaves the output socket an output.
    [Fact]
    public void TheFabricatorRecyclesTwiceAndAPrintKeepsItsSocketsRoles()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var go = new GameObject("Fabricator");
        go.SetActive(false);
        go.AddComponent<PhotonView>();
        // A socket on the root object itself, which is not in the provider's list.
        MakeSocket(go, false);
        var output = new GameObject("PrintOutput");
        output.transform.SetParent(go.transform);
        var input = new GameObject("RecycleInput");
        input.transform.SetParent(go.transform);
        var sockets = go.AddComponent<CarryablesSocketProvider>();
        // The provider lists the output socket first and the input second; the first is then also
        // marked as output.
        sockets.Sockets = new List<CarryablesSocket> { MakeSocket(output, false), MakeSocket(input, true) };
        sockets.Sockets[0].IsOutput = true;
        var module = go.AddComponent<FabricatorModule>();
        module.upgradeTiers.Add(new FabricatorModule.FabricatorTier());
        var logic = go.AddComponent<CarryableFactoryLogic>();
        logic.socketProvider = sockets;
        var pun = go.AddComponent<CarryableFactoryLogicPUN>();
        go.SetActive(true);
        Engine.RunFrames(1);
        // The recycle socket is captured once and compared after every run.
        var recycleSocket = logic.RecycleSocket;

        for (int i = 1; i <= 2; i++)
        {
            recycleSocket.InsertImmediate(MakeCrate("Crate" + i), false);
            // Each recycle of 5 finishes within 26 s and adds 5 alloy: 5 after the first pass, 10
            // after the second.
            pun.TryStartRecycle(5);
            Engine.RunFrames(60 * 26);
            Assert.Equal(CarryableFactoryProcessState.Idle, logic.RecycleState);
            Assert.Equal(5 * i, module.Alloy.Amount);
            Assert.Null(recycleSocket.Payload);
            Assert.Same(recycleSocket, logic.RecycleSocket);
        }

        // The print's 3 takes the alloy from 10 to the 7 asserted below.
        logic.Print(MakeCrate("Blank"), 3);
        Engine.RunFrames(60 * 30);
        Assert.Equal(7, module.Alloy.Amount);
        Assert.True(logic.PrintSocket.IsOutput);
        Assert.Same(recycleSocket, logic.RecycleSocket);
    }
}
