/*
 * Builds faction-9 waypoints and patrolling NPCs, then follows a patrol through its phases frame
 * by frame. The patrol travels to the nearest waypoint, orbits it for the set time and leaves for
 * the next one. Each phase loop also stops at a time limit, so a patrol that never changes phase
 * fails an assert instead of hanging. A second test spawns a patroller before any waypoint exists
 * and checks that it leaves another patroller's arrival undisturbed.
 */
using System.Collections.Generic;
using Gameplay.NPC.AI;
using Photon.Pun;
using SYSALIN.Client.Utils;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay job 32: a patroller heads for the nearest of its waypoints, orbits it for
/// timeToOrbitAroundWaypoint and then travels to the next one.
/// </summary>
[Collection("Engine")]
public class PatrolTests
{
    /// <summary>
    /// Creates an orbitable waypoint with a 60 m radius and faction 9, the faction that the
    /// patroller's object reference compares against.
    /// </summary>
    internal static OrbitObject Waypoint(string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.AddComponent<PhotonView>();
        var waypoint = go.AddComponent<OrbitObject>();
        waypoint.Faction = 9;
        waypoint.Radius = 60f;
        waypoint.transform.position = position;
        return waypoint;
    }

    /// <summary>
    /// A patroller at (1000, 0, 0) over the faction-9 waypoints, as a scene's inspector sets it:
    /// an NpcAI with its movement controller and the patrol as its behaviour.
    /// </summary>
    internal static BehPatrolThroughWaypoints Patroller(bool loopPatrolRoute)
    {
        var npc = new GameObject("Patroller");
        // The patroller is inactive until the patrol and movement controller are attached, so the
        // AI starts with them.
        npc.SetActive(false);
        npc.AddComponent<PhotonView>();
        npc.AddComponent<SpaceCraft>().transform.position = new Vector3(1000, 0, 0);
        var patrol = new BehPatrolThroughWaypoints
        {
            waypointObjectType = new CsObjectReference { compareMethod = CsObjectReference.Comparison.Faction, faction = 9 },
            timeToOrbitAroundWaypoint = 4,
            loopPatrolRoute = loopPatrolRoute,
            moveAction = new ActMoveToPoint { toTargetPathData = new DataPathCalculatorToTarget { ReachDistance = 30f } },
            scanAction = new ActScanForTargets(),
            orbitAction = new ActOrbitTarget { orbitingPathData = new DataPathCalculatorOrbit() },
        };
        var ai = npc.AddComponent<NpcAI>();
        ai.behaviours = new List<BaseBehaviour> { patrol };
        ai.MovementController = new MovementControllerHumanlike { MaxSpeed = 40f, Acceleration = 20f, MaxAngularVelocity = 90f, AngularVelocityAcceleration = 90f };
        npc.SetActive(true);
        return patrol;
    }

    [Fact]
    public void APatrollerTravelsToTheNearerWaypointOrbitsItAndHeadsForTheOther()
    {
        Engine.Reset();
        Random.InitState(5);
        // From the start at (1000, 0, 0), Near is 300 m away and Far is about 671 m away (offsets
        // of 600 and 300 m). Near is therefore chosen first.
        var far = Waypoint("Far", new Vector3(1600, 0, 300));
        var near = Waypoint("Near", new Vector3(1000, 0, 300));
        var patrol = Patroller(false);
        var npc = patrol.AI.gameObject;

        while (patrol.currentPatrollingPhase == BehPatrolThroughWaypoints.PatrollingPhase.Travelling && Time.time < 15f)
            Engine.RunFrame();
        float arrived = Time.time;
        // Arrival means coming within the move action's 30 m reach distance.
        Assert.True(Vector3.Distance(npc.transform.position, near.transform.position) <= 30f);

        float widest = 0f;
        while (patrol.currentPatrollingPhase == BehPatrolThroughWaypoints.PatrollingPhase.Orbiting && Time.time < 20f)
        {
            widest = Mathf.Max(widest, Vector3.Distance(npc.transform.position, near.transform.position));
            Engine.RunFrame();
        }
        // Orbiting lasts the timeToOrbitAroundWaypoint of 4, and the test allows 3 to 5 s.
        // Throughout, the NPC must stay between 10 and 80 m of the waypoint.
        Assert.InRange(Time.time - arrived, 3f, 5f);
        Assert.InRange(widest, 10f, 80f);

        float leaving = Vector3.Distance(npc.transform.position, far.transform.position);
        Engine.RunFrames(300);
        Assert.Same(far, patrol.currentTargetWayPoint.WaypointObject);
        // After 300 more frames the target must be Far, and the NPC must have closed more than 100
        // m on it.
        Assert.True(Vector3.Distance(npc.transform.position, far.transform.position) < leaving - 100f);
    }

    // A patroller whose waypoints are not there yet takes no part in another patroller's arrival.
    [Fact]
    public void APatrollerWithoutWaypointsLeavesAnotherPatrollersArrivalAlone()
    {
        Engine.Reset();
        Random.InitState(5);
        // This patroller is created before any waypoint exists, so it finds none and must keep a
        // null target.
        var waiting = Patroller(false);
        Waypoint("Near", new Vector3(1000, 0, 300));
        var patrol = Patroller(false);
        var errors = new List<System.Exception>();
        Engine.ExceptionReported += errors.Add;

        while (patrol.currentPatrollingPhase == BehPatrolThroughWaypoints.PatrollingPhase.Travelling && Time.time < 15f)
            Engine.RunFrame();
        Engine.ExceptionReported -= errors.Add;
        Assert.Empty(errors);
        Assert.Equal(BehPatrolThroughWaypoints.PatrollingPhase.Orbiting, patrol.currentPatrollingPhase);
        Assert.Null(waiting.currentTargetWayPoint);
    }
}
