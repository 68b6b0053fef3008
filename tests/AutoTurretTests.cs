using Gameplay.CompositeWeapons;
using Photon.Pun;
using SYSALIN.Ship.TargetLocking;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// The device jobs of ui-code-client-root: the auto-shooting turret (47).
/// </summary>
[Collection("Engine")]
public class AutoTurretTests
{
    /// <summary>
    /// ui-code-client-root job 47, auto-shooting turret: once enabled, the turret looks for
    /// targets every INTERVAL_LOOK_FOR_TARGETS while its ship holds a hostile lock; a hostile craft
    /// in range is picked (a friendly one is not), the turret turns to it and its barrel shows the
    /// attack; disabled, it stops looking.
    /// </summary>
    [Fact]
    public void AnAutoTurretPicksAHostileCraftInRangeTurnsToItAndFires()
    {
        Engine.Reset();
        // The faction table: the crew are players, the raiders pirates.
        FactionData.s_Instance = new FactionData();
        FactionData.s_Instance.FactionysLUTintoMbType[2].FactionType = FactionEnum.Player;
        FactionData.s_Instance.FactionysLUTintoMbType[3].FactionType = FactionEnum.Pirate;
        // The crew's ship with its target locks, carrying a built turret whose pivot holds a
        // sensor barrel, and the turret's auto controller resting towards its idle point.
        var turret = GameplayEarlyJobsTests.MakeTurret();
        var shipObject = turret.transform.parent.gameObject;
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        ship.faction = 2;
        var locks = shipObject.AddComponent<TargetLockComponent>();
        turret.ParentShip = ship;
        turret.faction = 2;
        turret.maxRange = 100f;
        var sensorObject = new GameObject("Sensor");
        sensorObject.transform.SetParent(turret.pivotRoot.transform);
        var sensor = sensorObject.AddComponent<BarrelSensor>();
        sensor.LockedVFX = new GameObject("LockedVFX");
        sensor.LockedVFX.SetActive(false);
        var idlePoint = new GameObject("IdlePoint").transform;
        idlePoint.position = new Vector3(-30f, 30f, 0f);
        var controller = turret.gameObject.AddComponent<AutoShootingTurretController>();
        controller.turret = turret;
        controller.noTarget = new WeaponTarget(idlePoint);
        // A raider ahead of the turret and a friendly trader beside it, both within range.
        Craft("Trader", new Vector3(-20f, 10f, 0f), 2, 2001);
        var raider = Craft("Raider", new Vector3(0f, 60f, 0f), 3, 2002);
        Engine.RunFrames(2);
        Assert.Equal(new Vector3(-0.71f, 0.71f, 0f).ToString(), (turret.pivotRoot.worldRotation * Vector3.up).ToString());

        // The crew lock the raider: their ship now holds a hostile lock.
        locks.ToggleTargetLock(raider);
        Engine.RunFrames(70);

        Assert.Same(raider.transform, controller.activeTarget.Target);
        Assert.Equal(Vector3.up.ToString(), (turret.pivotRoot.worldRotation * Vector3.up).ToString());
        Assert.True(sensor.LockedVFX.activeSelf);
        turret.gameObject.SetActive(false);
        Assert.DoesNotContain(controller.targetFindingHandle, RepeatEventScheduler.ToInvokeEvents);
        FactionData.s_Instance = new FactionData();
    }

    /// <summary>
    /// A spacecraft with a collider and its threat data, as a ship prefab holds them.
    /// </summary>
    static SpaceCraft Craft(string name, Vector3 position, int faction, int viewId)
    {
        var craftObject = new GameObject(name);
        craftObject.transform.position = position;
        craftObject.AddComponent<PhotonView>().ViewID = viewId;
        craftObject.AddComponent<BoxCollider>();
        var craft = craftObject.AddComponent<SpaceCraft>();
        craft.faction = faction;
        craft.isTargetable = true;
        new GameObject("ThreatData").AddComponent<SpaceShipThreatData>().transform.SetParent(craftObject.transform);
        return craft;
    }

    /// <summary>
    /// An auto turret whose idle target has no transform goes idle without a fault while its ship
    /// holds no hostile lock.
    /// </summary>
    [Fact]
    public void AnAutoTurretWithAnIdleTargetWithoutTransformGoesIdle()
    {
        Engine.Reset();
        var turret = GameplayEarlyJobsTests.MakeTurret();
        var controller = turret.gameObject.AddComponent<AutoShootingTurretController>();
        controller.turret = turret;
        controller.noTarget = new WeaponTarget(null);
        var errors = new System.Collections.Generic.List<System.Exception>();
        Engine.ExceptionReported += errors.Add;

        Engine.RunFrames(70);
        Engine.ExceptionReported -= errors.Add;

        Assert.Empty(errors);
        Assert.Same(controller.noTarget, controller.activeTarget);
    }
}
