/*
 * Checks the power chain of a PowerSystem, a PowerProvider, a PowerPropagator and a PowerDrain
 * wired by hand, with a 10-unit reactor and a 4-unit light drain. The system must be switched on
 * before the drain asks for power, and a drain counts as on only while its propagator is powered.
 * Both tests end by turning power away, once by switching the system off and once by disconnecting
 * the reactor, and check that the drain goes off.
 */
using Gameplay.Power;
using Gameplay.Utilities;
using UnityEngine;
using Xunit;

/// <summary>
/// The ship's power grid: providers feed the system, propagators pass power on to drains.
/// </summary>
[Collection("Engine")]
public class ShipPowerTests
{
    [Fact]
    public void ADrainRunsOnlyWhileTheSystemIsOnAndShutdownTurnsItOff()
    {
        Engine.Reset();
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        // The provider adds its 10 units to the system; the propagator joins the system and the
        // drain draws from the propagator, not from the system.
        provider.ConnectToSystem(system);
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        var drain = new GameObject("Lights").AddComponent<PowerDrain>();
        drain.PowerWanted = new ModifiableInt(4);
        drain.ConnectToPowerSystem(propagator);
        bool shutdown = false;
        system.OnShutdown += () => shutdown = true;

        // The system is turned on before the drain asks for power, so the request finds a powered
        // propagator.
        system.RequestPowerChange(true);
        drain.RequestSetPowerState(true);
        Assert.True(propagator.IsPowered());
        Assert.True(drain.IsOn.Get());
        // Only the drain's 4 of the 10 provided units count as used.
        Assert.Equal(4, system.PowerUsed());

        // Switching the system off turns the drain off and raises OnShutdown.
        system.RequestPowerChange(false);
        Assert.False(drain.IsOn.Get());
        Assert.True(shutdown);
    }

    // A reactor taken off the running grid leaves too little power for its drains: the grid
    // shuts down and its drains go off.
    [Fact]
    public void DisconnectingTheOnlyReactorShutsTheRunningGridDown()
    {
        Engine.Reset();
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Reactor").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectToSystem(system);
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        var drain = new GameObject("Lights").AddComponent<PowerDrain>();
        drain.PowerWanted = new ModifiableInt(4);
        drain.ConnectToPowerSystem(propagator);
        // The grid is running with the drain on before the reactor is removed.
        system.RequestPowerChange(true);
        drain.RequestSetPowerState(true);
        Assert.True(drain.IsOn.Get());

        // With the only reactor gone no power is left for the 4-unit drain, so the system reports
        // off and the drain goes off with it.
        provider.DisconnectFromSystem(system);

        Assert.False(system.IsOn.Get());
        Assert.False(drain.IsOn.Get());
    }
}
