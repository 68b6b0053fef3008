using System;
using SYSALIN.Utils.SimpleFsm;
using UnityEngine;
using System.Runtime.CompilerServices;
using SYSALIN.Space.SpaceObjects;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// Represents a state in which a scout will follow a set of waypoints.
    /// </summary>
    public class FollowWaypointsStateLogic : AbstractStateLogic
    {
        /// <summary>
        /// The scout controller currently running this state.
        /// </summary>
        public readonly ScoutController scoutController;
        
        /// <summary>
        /// How close the scout controller's should be to a point before considered it completed.
        /// </summary>
        public readonly float           waypointCompletionDistance;

        /// <summary>
        /// Waypoints that the scout will try to reach a position within and move to the next.
        /// </summary>
        public readonly Vector3[] waypoints;

        public FollowWaypointsStateLogic(ScoutController scoutController)
        {
            this.scoutController = scoutController;
            waypointCompletionDistance = scoutController.waypointCompletionDistance;
            waypoints = scoutController.Waypoints;
        }
        
        /// <summary>
        /// The current index of the <see cref="waypoints"/>.
        /// </summary>
        public int waypointIndex;

        /// <summary>
        /// The current waypoint position.
        /// </summary>
        public Vector3 CurrentWaypointPosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.Waypoints[waypointIndex % scoutController.Waypoints.Length]; }
        }

        /// <summary>
        /// Current space craft from the <see cref="scoutController"/>.
        /// </summary>
        public ISpaceCraft SpaceCraft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.ThisShip; }
        }

        /// <summary>
        /// When this state enters, it sets the target movement position to the next in the series of waypoints.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LogicEnter()
        {
            // Post-increment compares the old index; reaching the last waypoint regenerates the
            // whole set.
            if (waypointIndex++ == scoutController.Waypoints.Length - 1)
            {
                scoutController.Waypoints = scoutController.GenerateRandomWaypoints();
            }

            SetTargetMovementPosition(waypointIndex % scoutController.Waypoints.Length);
        }

        /// <summary>
        /// Every time that this state is updated, checks the current waypoint and moves towards it by tracking the within a distance to complete it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LogicUpdate()
        {
            scoutController.ShipMover.moveSpeed =
                scoutController.ShipMover.originalMoveSpeed;
            scoutController.ShipMover.MoveShip(CurrentWaypointPosition);

            // The distance is already non-negative, so Math.Abs has no effect.
            if (System.Math.Abs(Vector3.Distance(SpaceCraft.Position, CurrentWaypointPosition)) <
                waypointCompletionDistance)
            {
                SetTargetMovementPosition(++waypointIndex % scoutController.Waypoints.Length);
            }
        }

        /// <summary>
        /// Sets the target movement position for the scout controller to a given index within the <see cref="waypoints"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTargetMovementPosition(int index)
        {
            // Overwrites the waypoint with a point one physics step along its direction, at the
            // tracked player's speed; it needs PlayerTrackingComponent to be set.
            scoutController.Waypoints[index] =
                scoutController.Position + (scoutController.Waypoints[index] - scoutController.Position).normalized *
                ((PlayerShip)scoutController.PlayerTrackingComponent.network.owner).SpaceCraft.VesselStatus.SpeedKph *
                Time.fixedDeltaTime;
        }
    }
}
