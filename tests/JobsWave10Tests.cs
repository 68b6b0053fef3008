using System;
using System.Collections.Generic;
using Gameplay.CompositeWeapons;
using Gameplay.Defects;
using Photon.Pun;
using SYSALIN.Client.Player;
using SYSALIN.Client.Player.HUD;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using UI.Ping;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs of wave 10: the gunner's weapon control screen (sysalin-core J26) and composite space
/// platforms assembled from nodes (ui-code-client-root job 49).
/// </summary>
[Collection("Engine")]
public class JobsWave10Tests
{
    static HUD_WeaponControlScreen MakeWeaponScreen()
    {
        var hud = new GameObject("WeaponControlScreen");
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
        var slot = BetterPlayerControl.MyPlayer._weaponSlot;
        var wasZoomed = slot.IsZoomedIn;

        screen.OnWeaponControlToggle(turret, true);
        screen.ActivateScreen(true);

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

        screen.OnWeaponControlToggle(cannon, false);
        Assert.Same(turret, screen.ActiveWeaponModule);
        screen.OnWeaponControlToggle(turret, false);
        Assert.Null(screen.ActiveWeaponModule);

        var zooms = new List<bool>();
        screen.OnWeaponZoomActive += zooms.Add;
        var criticalDamage = BetterPlayerControl.GetNetworkedFates.CriticalDamageEvent;
        criticalDamage.OnDamageState?.Invoke(true);
        Assert.Equal(new[] { true }, zooms);

        UnityEngine.Object.Destroy(screen.gameObject);
        Engine.RunFrames(1);
        criticalDamage.OnDamageState?.Invoke(false);
        Assert.Equal(new[] { true }, zooms);
    }

    static CompositeSpacePlatform MakeWreck(int seed)
    {
        var wreckObject = new GameObject("CompositeWreck");
        wreckObject.AddComponent<PhotonView>();
        var wreck = wreckObject.AddComponent<CompositeSpacePlatform>();
        wreck.Seed = seed;
        return wreck;
    }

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
        wreck.LoadStructure();
        Assert.Equal(1, completed);

        var node = MakeNode(wreck, 3);
        var beacon = new GameObject("Beacon");
        beacon.transform.SetParent(node.transform);
        var pingable = beacon.AddComponent<PingableItem>();
        var defect = new GameObject("Breach");
        defect.transform.SetParent(node.transform);
        var breach = defect.AddComponent<Defect>();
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
        wreck.SimulateGeneration();

        var node = MakeNode(wreck, 0);
        node.gameObject.AddComponent<VentModule>();
        var drone = new GameObject("Drone");
        drone.transform.SetParent(node.transform);
        drone.AddComponent<PhotonView>();
        var droneOrbit = drone.AddComponent<OrbitObject>();
        wreck.AddNode(node);
        Assert.Equal(20f, droneOrbit.Aggro);

        var second = MakeNode(wreck, 0);
        second.gameObject.AddComponent<VentModule>();
        Assert.Throws<ArgumentException>(() => wreck.AddNode(second));
        Assert.Same(node, wreck.GetNode(0));
        Assert.Equal(20f, wreck.SelectNodesToSpawnWith.GetContents(wreck).HardwareAmount);
    }
}
