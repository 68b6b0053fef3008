using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay job 32: a patroller whose loopPatrolRoute is set starts its route again
/// once every waypoint has been visited.
/// </summary>
[Collection("Engine")]
public class PatrolLoopTests
{
    [Fact]
    public void ALoopingPatrollerComesBackToItsFirstWaypoint()
    {
        Engine.Reset();
        Random.InitState(5);
        var far = PatrolTests.Waypoint("Far", new Vector3(1600, 0, 300));
        var near = PatrolTests.Waypoint("Near", new Vector3(1000, 0, 300));
        var patrol = PatrolTests.Patroller(true);
        var npc = patrol.AI.transform;

        while (Vector3.Distance(npc.position, far.transform.position) > 30f && Time.time < 40f)
            Engine.RunFrame();
        Assert.True(Time.time < 40f);
        // The route starts again from the last waypoint, the one it is at: it heads for the first.
        while (patrol.currentPatrollingPhase != Gameplay.NPC.AI.BehPatrolThroughWaypoints.PatrollingPhase.Orbiting && Time.time < 50f)
            Engine.RunFrame();
        while (patrol.currentPatrollingPhase == Gameplay.NPC.AI.BehPatrolThroughWaypoints.PatrollingPhase.Orbiting && Time.time < 60f)
            Engine.RunFrame();
        Assert.Same(near, patrol.currentTargetWayPoint.WaypointObject);

        while (Vector3.Distance(npc.position, near.transform.position) > 30f && Time.time < 90f)
            Engine.RunFrame();
        Assert.True(Vector3.Distance(npc.position, near.transform.position) <= 30f);
        Assert.Same(near, patrol.currentTargetWayPoint.WaypointObject);
    }
}
