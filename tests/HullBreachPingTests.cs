using System.Collections.Generic;
using FMODUnity;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using UI.Ping;
using UnityEngine;
using Xunit;

/// <summary>
/// Hull damage opening breaches and their repair (sysalin-ship-space-game job 13)
/// and shared pings with their clear conditions (ui-code-client-root job 21).
/// </summary>
[Collection("Engine")]
public class HullBreachPingTests
{
    /// <summary>
    /// A hull breach as its prefab holds it: leak and repaired sounds, minor and major visuals
    /// with their colliders, the minor repair task, the plate socket and the plate animator.
    /// </summary>
    static HullBreach MakeBreach(GameObject go, HullDamageConfig config)
    {
        go.SetActive(false);
        var breach = go.AddComponent<HullBreach>();
        breach.leakSound = go.AddComponent<StudioEventEmitter>();
        breach.repairedSound = go.AddComponent<StudioEventEmitter>();
        breach.minorRepairVisuals = new GameObject("MinorVisuals");
        breach.majorRepairVisuals = new GameObject("MajorVisuals");
        breach.minorRepairCollider = breach.minorRepairVisuals.AddComponent<BoxCollider>();
        breach.majorRepairCollider = breach.majorRepairVisuals.AddComponent<BoxCollider>();
        breach.majorRepairParticles = new ParticleSystem[0];
        breach.minorRepairObject = go.AddComponent<RepairObject>();
        breach.majorRepairObject = go.AddComponent<RepairObject>();
        breach.majorPlateSocket = go.AddComponent<CarryablesSocketActor>();
        breach._repairPlateAnimator = go.AddComponent<HullBreachRepairPlateAnimator>();
        breach._repairPlateAnimator.animator = go.AddComponent<Animator>();
        go.SetActive(true);
        return breach;
    }

    static HullDamageConfig MakeConfig()
    {
        var config = ScriptableObject.CreateInstance<HullDamageConfig>();
        config.repairableDamageRemainder = 50f;
        config.initialMaxRepairableHpFraction = 0.5f;
        config.maxRepairableHpFraction = 80f;
        // Every roll opens a breach, and a minor one.
        config.damageToBreachFraction = 1f;
        config.majorToMinorRatio = 1f;
        config.repairDamageOnMajorBreach = true;
        return config;
    }

    /// <summary>
    /// The crew's ship at 100 hull points with its hull damage controller and one breach, as the
    /// ship prefab holds them.
    /// </summary>
    static HullDamageController MakeHull(out HullBreach breach)
    {
        var shipObject = new GameObject("Ship");
        shipObject.AddComponent<PhotonView>();
        var ship = shipObject.AddComponent<PlayerControlledShip>();
        ship.MaxHitPoints = new ModifiableFloat(100f);
        ship.HitPoints = 100f;
        var config = MakeConfig();
        var hull = new GameObject("Hull");
        hull.transform.SetParent(shipObject.transform);
        hull.SetActive(false);
        hull.AddComponent<PhotonView>();
        breach = MakeBreach(new GameObject("Breach"), config);
        breach.transform.SetParent(hull.transform);
        var controller = hull.AddComponent<HullDamageController>();
        controller.playerShip = ship;
        controller.damageConfig = config;
        controller.breaches.Add(breach);
        hull.SetActive(true);
        return controller;
    }

    [Fact]
    public void HullDamageOverTheRemainderOpensABreachThatWorsensAndItsRepairHealsTheHull()
    {
        Engine.Reset();
        var controller = MakeHull(out var breach);
        Assert.Same(controller, controller.playerShip.HullDamageController);

        controller.UpdateHp(100f, 70f);
        Assert.Equal(BreachCondition.Intact, breach.Condition);
        controller.UpdateHp(70f, 40f);
        Assert.Equal(BreachCondition.Minor, breach.Condition);
        Assert.True(breach.minorRepairVisuals.activeSelf);
        Assert.Equal(60f, controller.AccumulatedDamage);
        controller.UpdateHp(40f, 30f);
        Assert.Equal(BreachCondition.Major, breach.Condition);
        Assert.Equal(1, controller.NumberOfMajorBreaches());
        Assert.Equal(0f, controller.State.repairableHp);

        // A plate placed in the socket closes the major breach once its animation has run; the
        // repair share (55 % of the hull) is capped at half the hull.
        breach.OnMajorSocketAcquireCarryable(null, null, null);
        Engine.RunFrames(1);
        Assert.Equal(BreachCondition.Intact, breach.Condition);
        Assert.Equal(0, controller.ActiveBreachesAmount);
        Assert.False(breach.majorRepairVisuals.activeSelf);
        Assert.Equal(50f, controller.State.repairableHp);
    }

    // Healing pays the damage down to zero and banks nothing against later hits.
    [Fact]
    public void HealingPaysDownTheAccumulatedDamageWithoutBankingCredit()
    {
        Engine.Reset();
        var controller = MakeHull(out var breach);
        controller.UpdateHp(100f, 70f);
        controller.UpdateHp(70f, 90f);
        Assert.Equal(10f, controller.AccumulatedDamage);
        controller.UpdateHp(90f, 100f);
        controller.UpdateHp(40f, 100f);
        Assert.Equal(0f, controller.AccumulatedDamage);

        controller.UpdateHp(100f, 55f);
        Assert.Equal(45f, controller.AccumulatedDamage);
        Assert.Equal(BreachCondition.Intact, breach.Condition);
    }

    static PingableItem MakePingable(GameObject collectionObject, int viewId)
    {
        var view = collectionObject.AddComponent<PhotonView>();
        view.ViewID = viewId;
        var collection = collectionObject.AddComponent<PingableItemCollection>();
        collection.photonView = view;
        var itemObject = new GameObject("PingSpot");
        itemObject.transform.SetParent(collectionObject.transform);
        var item = itemObject.AddComponent<PingableItem>();
        item.PingDefinitons.Add(ScriptableObject.CreateInstance<PingDefinition>());
        collection.items = new List<PingableItem> { item };
        return item;
    }

    static PingComponent MakePingComponent()
    {
        var go = new GameObject("Pings");
        var view = go.AddComponent<PhotonView>();
        view.ViewID = 901;
        return go.AddComponent<PingComponent>();
    }

    [Fact]
    public void ASharedPingReachesTheRoomAsAMarkerAndClearingTheItemTakesItDown()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var pings = MakePingComponent();
        var item = MakePingable(new GameObject("Turret"), 902);
        var added = new List<PingMarkerData>();
        var removed = new List<PingMarkerData>();
        pings.OnPingAdded += added.Add;
        pings.OnPingRemoved += removed.Add;

        var info = new PingComponent.PingTargetInfo { Item = item, PingDefinitionIndex = 0, Position = Vector3.up };
        pings.SharePing(item.PingDefinitons[0], info);
        var marker = Assert.Single(added);
        Assert.Same(item, marker.Container);
        Assert.Same(item.PingDefinitons[0], marker.Definition);
        Assert.Equal(Vector3.up, marker.LocalPosition);
        Assert.True(pings.pings.ContainsKey(item));

        item.ClearPing();
        Assert.Equal(new[] { marker }, removed);
        Assert.Empty(pings.pings);
    }

    // Offline the ping is placed directly; a breach's clear condition keeps it while the breach
    // is open and takes it down once the breach is repaired.
    [Fact]
    public void APingedBreachKeepsItsPingUntilTheBreachIsRepaired()
    {
        Engine.Reset();
        var pings = MakePingComponent();
        var breachObject = new GameObject("Breach");
        var breach = MakeBreach(breachObject, MakeConfig());
        var item = MakePingable(breachObject, 903);
        item.clearConditions = new List<PingClearCondition> { new HullBreachClearCondition() };
        breach.ApplyHitDamage(breach.MaxHp, null, null, Vector3.zero, Quaternion.identity);
        Assert.Equal(BreachCondition.Minor, breach.Condition);

        pings.SharePing(item.PingDefinitons[0], new PingComponent.PingTargetInfo { Item = item });
        item.Pinged();
        Assert.True(pings.pings.ContainsKey(item));

        breach.minorRepairObject.NotifyBroken(false);
        Assert.Same(BreachState.NoBreach, breach.State);
        Assert.Empty(pings.pings);
    }

    // The hull has already lost a hit's points when the breach roll runs; the roll takes no more.
    [Fact]
    public void ABreachRollOverTheRemainderTakesNoMoreOffTheHull()
    {
        Engine.Reset();
        var controller = MakeHull(out _);
        controller.playerShip.HitPoints = 40f;
        controller.UpdateHp(100f, 70f);
        controller.UpdateHp(70f, 40f);
        Assert.Equal(40f, controller.playerShip.HitPoints);
    }
}
