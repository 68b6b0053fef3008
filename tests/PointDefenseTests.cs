using Code.Client.Ship.ShipControls.Modules;
using Gameplay.Power;
using Gameplay.Ship.Torpedoes;
using Gameplay.Ship.VoidJump;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Ship.Modules.Weapons.KineticPointDefense;
using SYSALIN.Space;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Ship job 7's kinetic point defense: a powered turret shoots down what comes at its ship.
/// </summary>
[Collection("Engine")]
public class PointDefenseTests
{
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static void PowerOn(PowerDrain drain)
    {
        var system = new GameObject("PowerSystem").AddComponent<PowerSystem>();
        var provider = new GameObject("Generator").AddComponent<PowerProvider>();
        provider.PowerProvided = new ModifiableInt(10);
        provider.ConnectToSystem(system);
        var propagator = new GameObject("Conduit").AddComponent<PowerPropagator>();
        propagator.ConnectToPowerSystem(system);
        system.RequestPowerChange(true);
        drain.ConnectToPowerSystem(propagator);
        drain.RequestSetPowerState(true);
    }

    /// <summary>
    /// The crew's ship as its prefab holds it: a void jump system, a reactor in its cell, and a
    /// point-defense module with its feeder, mount, mediator and ammo screen, powered.
    /// </summary>
    static KineticPointDefenseModule MakeShipWithPointDefense(out KineticPointDefenceScreenDisplay screen)
    {
        var shipObject = new GameObject("Ship");
        shipObject.SetActive(false);
        shipObject.AddComponent<PhotonView>().ViewID = 41001;
        shipObject.AddComponent<PlayerControlledShip>().faction = 2;
        shipObject.AddComponent<VoidJumpSystem>().photonView = shipObject.GetComponent<PhotonView>();
        var reactorObject = Child(Child(shipObject, "ReactorCell"), "Reactor");
        reactorObject.transform.parent.gameObject.AddComponent<Cell>();
        reactorObject.AddComponent<PhotonView>().ViewID = 41002;
        reactorObject.AddComponent<ReactorModule>().PowerDrain = reactorObject.AddComponent<PowerDrain>();
        var kpd = AddPointDefense(shipObject, 41003);
        screen = Child(kpd.gameObject, "AmmoScreen").AddComponent<KineticPointDefenceScreenDisplay>();
        screen.kpd = kpd;
        screen.ammoCountLabel = screen.gameObject.AddComponent<TextMeshProUGUI>();
        screen.ammoDisplayMultiplication = 5f;
        screen.countDuration = 0.5f;
        shipObject.SetActive(true);
        PowerOn(kpd.PowerDrain);
        return kpd;
    }

    static KineticPointDefenseModule AddPointDefense(GameObject shipObject, int viewId)
    {
        var kpdObject = Child(shipObject, "PointDefense");
        kpdObject.AddComponent<PhotonView>().ViewID = viewId;
        kpdObject.AddComponent<KineticAmmoFeeder>();
        var kpd = kpdObject.AddComponent<KineticPointDefenseModule>();
        kpd.PowerDrain = kpdObject.AddComponent<PowerDrain>();
        kpd.DefectSystem = kpdObject.AddComponent<Gameplay.Defects.DefectSystem>();
        kpd.Strikers = new[] { Child(kpdObject, "Striker").transform };
        Child(kpdObject, "Mount").AddComponent<Mount>();
        kpdObject.AddComponent<KineticPointDefenseMediator>().powerSwitch = new GameObject("PowerSwitch").AddComponent<SwitchClicker>();
        return kpd;
    }

    static TorpedoController MakeTorpedo(Vector3 position, int viewId)
    {
        var torpedoObject = new GameObject("Torpedo");
        torpedoObject.transform.position = position;
        torpedoObject.AddComponent<PhotonView>().ViewID = viewId;
        torpedoObject.AddComponent<SphereCollider>();
        var torpedo = torpedoObject.AddComponent<TorpedoController>();
        torpedo.faction = 3;
        torpedo.MaxHitPoints = new ModifiableFloat(50f);
        return torpedo;
    }

    // Job 7: a hostile torpedo entering the watch range of a powered point defense is locked onto,
    // tracked, and shot down by a burst; the burst uses up the magazine, which the ammo screen
    // shows as the red zero.
    [Fact]
    public void APoweredPointDefenseShootsDownATorpedoEnteringItsRange()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var kpd = MakeShipWithPointDefense(out var screen);
        Engine.RunFrames(10);
        Assert.Equal(KineticPointDefenseModule.LogicState.Idle, kpd.State);
        Assert.Equal("100", screen.ammoCountLabel.text);

        var torpedo = MakeTorpedo(new Vector3(0, 0, 300), 41010);
        Engine.RunFrames(5);
        Assert.Equal(KineticPointDefenseModule.LogicState.TargetAcquired, kpd.State);
        Assert.Same(torpedo, kpd.target);

        Engine.RunFrames(6 * 60);
        Assert.True(torpedo == null);
        Assert.Equal(0f, kpd.AmmoCount);
        Assert.True(kpd.GetComponent<KineticAmmoFeeder>().IsTorpedoAmmo);
        Assert.Equal(KineticPointDefenceScreenDisplay.OUT_OF_AMMO, screen.ammoCountLabel.text);
    }

    // The spinning barrel stands still while the turret idles and rolls once it tracks a target
    // (the animator never applied its warm-up, so the barrel never turned).
    [Fact]
    public void TheBarrelRollsOnlyWhileTheTurretTracksATarget()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var kpd = MakeShipWithPointDefense(out _);
        var animatorObject = Child(kpd.gameObject, "Barrels");
        var barrel = Child(animatorObject, "Barrel").transform;
        var animator = animatorObject.AddComponent<SpinningBarrelAnimator>();
        animator.kpd = kpd;
        animator.barrel = barrel;
        animator.barrelMaxSpinSpeedDegrees = 90f;
        animator.loopAudioEmitter = animatorObject.AddComponent<FMODUnity.StudioEventEmitter>();
        Engine.RunFrames(30);
        Assert.Equal(Quaternion.identity, barrel.localRotation);

        MakeTorpedo(new Vector3(0, 0, 300), 41020);
        Engine.RunFrames(60);
        Assert.True(kpd.isWarmingUp);
        Assert.InRange(Quaternion.Angle(Quaternion.identity, barrel.localRotation), 80f, 95f);
    }

    // A client whose clock started later than the owner's reads the same time left until the
    // weapon's next shot (it took the owner's clock value as is, so the cooldown was off by the
    // clocks' difference).
    [Fact]
    public void AClientReadsTheTimeLeftUntilTheNextShotOnItsOwnClock()
    {
        Engine.Reset();
        var ownerObject = new GameObject("Weapon");
        ownerObject.SetActive(false);
        var owner = ownerObject.AddComponent<WeaponModule>();
        owner.cooldownDuration = 2f;
        Engine.RunFrames(600);
        owner.SetNextShotTime();
        var written = new PhotonStream(true, null);
        owner.OnPhotonSerializeView(written, default);

        Engine.Reset();
        Engine.RunFrames(60);
        var clientObject = new GameObject("Weapon");
        clientObject.SetActive(false);
        var client = clientObject.AddComponent<WeaponModule>();
        client.OnPhotonSerializeView(new PhotonStream(false, written.ToArray()), default);

        Assert.InRange(client.nextShotTime - Time.time, 1.99f, 2.01f);
    }

    // A turret never shares a projectile with another while it is locked on, and one switched
    // off lets the projectile go to the others (it left it blocked for every turret).
    [Fact]
    public void ATurretSwitchedOffHandsItsTorpedoToAnotherTurret()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var first = MakeShipWithPointDefense(out _);
        var torpedo = MakeTorpedo(new Vector3(0, 0, 300), 41030);
        Engine.RunFrames(5);
        Assert.Same(torpedo, first.target);

        var second = AddPointDefense(first.transform.parent.gameObject, 41031);
        PowerOn(second.PowerDrain);
        Engine.RunFrames(5);
        Assert.Equal(KineticPointDefenseModule.LogicState.Idle, second.State);

        first.gameObject.SetActive(false);
        Engine.RunFrames(5);
        Assert.Same(torpedo, second.target);
    }
}
