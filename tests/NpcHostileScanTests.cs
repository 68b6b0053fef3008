using System.Collections.Generic;
using Gameplay.NPC.AI;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay jobs 31 and 32: an orbiting and a patrolling NPC scan as they fly and send a
/// HostileDetectedSignal for an enemy within their search radius, not for one outside it.
/// </summary>
[Collection("Engine")]
public class NpcHostileScanTests
{
    /// <summary>
    /// The lowest-priority behaviour: keeps the hostiles of the signals that reach it.
    /// </summary>
    private class HostileWatch : BehIdle
    {
        public readonly List<OrbitObject> Hostiles = new List<OrbitObject>();

        public override bool HandleSignal(BaseSignal signal)
        {
            if (signal is HostileDetectedSignal hostile)
                Hostiles.Add(hostile.Hostile);
            return false;
        }
    }

    private static SpaceCraft Enemy(string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.AddComponent<PhotonView>();
        go.AddComponent<SphereCollider>().radius = 5f;
        var enemy = go.AddComponent<SpaceCraft>();
        enemy.TargetType = AttackTargetType.PlayerShip;
        enemy.transform.position = position;
        return enemy;
    }

    /// <summary>
    /// The scan's inspector values: player ships may be attacked within 1000 m.
    /// </summary>
    private static HostileWatch Watch(NpcAI ai, ActScanForTargets scan)
    {
        scan.targetSelector = new TargetSelector { AllowedAttackTargets = { AttackTargetType.PlayerShip } };
        ai.sharedData.Add(new DataAttention { PassiveScanRadius = new ModifiableFloat(1000f) });
        var watch = new HostileWatch();
        ai.behaviours.Add(watch);
        return watch;
    }

    // Job 31: ordered to orbit a station, the NPC ignores an enemy 1500 m away and
    // detects one that comes within 102 m; a roam listed after the orbit scans too (its scan,
    // asked last, finds the target already taken), and the orbit's detection still counts.
    [Fact]
    public void AnOrbitingNpcDetectsAnEnemyWithinItsSearchRadiusOnly()
    {
        Engine.Reset();
        Random.InitState(8);
        var station = OrbitAttackerTests.Station("Station", 200f, new Vector3(0, 0, 400));
        var (npc, ai, orbit) = OrbitAttackerTests.Orbiter();
        var watch = Watch(ai, orbit.scanAction);
        var roamScan = new ActScanForTargets { targetSelector = new TargetSelector { AllowedAttackTargets = { AttackTargetType.PlayerShip } } };
        ai.InsertBehaviour(1, new BehRoam { randomDistanceMin = 250f, randomDistanceMax = 300f, moveAction = new ActMoveToPoint(), scanAction = roamScan });
        Assert.True(ai.ExecuteCommand(new OrbitCommand(null, station, 0f, 0f)));
        var outside = Enemy("Outside", npc.transform.position + new Vector3(1500, 0, 0));
        Engine.RunFrames(300);
        Assert.Empty(watch.Hostiles);

        var inside = Enemy("Inside", npc.transform.position + new Vector3(102, 0, 0));
        Engine.RunFrames(60);
        Assert.Same(orbit, ai.CurrentBeh);
        Assert.Equal(new List<OrbitObject> { inside }, watch.Hostiles);
        Assert.Same(inside, orbit.scanAction.attentionData.target);
    }

    // Job 31: an NPC roaming while it finds targets (each second, the default finder with a
    // 500 m range, as the inspector sets it) finds an enemy 100 m away and not one 800 m away.
    [Fact]
    public void ARoamingNpcFindsTheEnemyWithinItsFindersRangeOnly()
    {
        Engine.Reset();
        Random.InitState(4);
        var near = Enemy("Near", new Vector3(100, 0, 0));
        var far = Enemy("Far", new Vector3(0, 0, 800));
        var npc = new GameObject("Roamer");
        npc.SetActive(false);
        npc.AddComponent<PhotonView>();
        npc.AddComponent<SpaceCraft>();
        var roam = new BehRoamWhileTargetFinding
        {
            randomDistanceMin = 250f,
            randomDistanceMax = 300f,
            yWaypointMultiplier = 1f,
            moveAction = new ActMoveToPoint(),
            scanAction = new ActScanForTargets(),
            TargetFindingIntervalMs = 1000,
            findTargetsAction = new ActFindTargets { TargetFindingMethod = new DefaultTargetFindingMethod { Range = new ModifiableFloat(500f) } },
        };
        var ai = npc.AddComponent<NpcAI>();
        ai.behaviours = new List<BaseBehaviour> { roam };
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 40f, Acceleration = 20f, MaxAngularVelocity = 90f, AngularVelocityAcceleration = 90f };
        npc.SetActive(true);
        Engine.RunFrames(30);

        Assert.Same(roam, ai.CurrentBeh);
        Assert.Equal(new List<OrbitObject> { near }, roam.findTargetsAction.Targets);
    }

    // Job 32: orbiting its waypoint, the patroller ignores an enemy 1500 m away and
    // detects one that comes within 102 m.
    [Fact]
    public void APatrollingNpcDetectsAnEnemyWithinItsSearchRadiusOnly()
    {
        Engine.Reset();
        Random.InitState(5);
        PatrolTests.Waypoint("Near", new Vector3(1000, 0, 300));
        var patrol = PatrolTests.Patroller(false);
        var ai = patrol.AI;
        var watch = Watch(ai, patrol.scanAction);
        var outside = Enemy("Outside", new Vector3(1000, 0, 1800));
        while (patrol.currentPatrollingPhase == BehPatrolThroughWaypoints.PatrollingPhase.Travelling && Time.time < 15f)
            Engine.RunFrame();
        Engine.RunFrames(60);
        Assert.Equal(BehPatrolThroughWaypoints.PatrollingPhase.Orbiting, patrol.currentPatrollingPhase);
        Assert.Empty(watch.Hostiles);

        var inside = Enemy("Inside", ai.transform.position + new Vector3(102, 0, 0));
        Engine.RunFrames(60);
        Assert.Equal(new List<OrbitObject> { inside }, watch.Hostiles);
        Assert.Same(inside, patrol.scanAction.attentionData.target);
    }
}
