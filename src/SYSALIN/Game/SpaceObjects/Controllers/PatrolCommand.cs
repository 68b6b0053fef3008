/*
 * Describes a patrol around either an orbit object or a fixed point, with distance and
 * waypoint-rotation limits and a patrol direction. For an orbit object, the object's current world
 * position is read each time the point is asked for. Both factory methods fill in defaults and go
 * through the one constructor.
 */
using System;
using SYSALIN.Space;
using Sirenix.OdinInspector;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    [Serializable]
    public partial struct PatrolCommand {
        public enum PatrolDirection {
            Clockwise,
            CounterClockWise,
        }

        public const float DEFAULT_MAX_WAYPOINT_ROTATION = 20f;
        /// <summary>
        /// Defaults to 2000 to 3000. InvestigateStateLogic passes 200 to 300 for its first patrol
        /// around the last known position, but its later waypoints use these defaults.
        /// </summary>
        public const float DEFAULT_MIN_PATROL_DISTANCE = 2000f;
        public const float DEFAULT_MAX_PATROL_DISTANCE = 3000f;

        public readonly PatrolMode mode;
        public readonly OrbitObject orbitObject;
        public readonly Vector3 patrolPoint;
        public readonly float maxWaypointRotation;
        public readonly float minPatrolDistance;
        public readonly float maxPatrolDistance;
        public readonly PatrolDirection patrolDirection;

        public PatrolCommand(PatrolMode mode, OrbitObject orbitObject, Vector3 patrolPoint, float maxWaypointRotation, float minPatrolDistance,
            float maxPatrolDistance) {
            this.mode = mode;
            this.orbitObject = orbitObject;
            this.patrolPoint = patrolPoint;
            this.maxWaypointRotation = maxWaypointRotation;
            this.minPatrolDistance = minPatrolDistance;
            this.maxPatrolDistance = maxPatrolDistance;
            // Each construction draws the direction afresh at 50/50, and copies of the struct keep
            // it.
            patrolDirection =
                UnityEngine.Random.value > 0.5f ? PatrolDirection.Clockwise : PatrolDirection.CounterClockWise;
        }

        /// <summary>
        /// Leaves patrolPoint at zero. PatrolStateLogic treats a null orbit object with a zero
        /// point as unset, so AroundPoint(Vector3.zero) would be replaced on enter.
        /// </summary>
        public static PatrolCommand AroundOrbitObject(OrbitObject orbitObject, float minPatrolDistance = DEFAULT_MIN_PATROL_DISTANCE,
            float maxPatrolDistance = DEFAULT_MAX_PATROL_DISTANCE,
            float maxWaypointRotation = DEFAULT_MAX_WAYPOINT_ROTATION) =>
            new(PatrolMode.OrbitObject, orbitObject, default, maxWaypointRotation, minPatrolDistance, maxPatrolDistance);

        public static PatrolCommand AroundPoint(Vector3 patrolPoint, float minPatrolDistance = DEFAULT_MIN_PATROL_DISTANCE,
            float maxPatrolDistance = DEFAULT_MAX_PATROL_DISTANCE,
            float maxWaypointRotation = DEFAULT_MAX_WAYPOINT_ROTATION) =>
            new(PatrolMode.AroundPoint, null, patrolPoint, maxWaypointRotation, minPatrolDistance, maxPatrolDistance);

        public override string ToString() =>
            $"Patrol {mode}, orbit: {orbitObject}, waypoint: {patrolPoint}, rotation: {maxWaypointRotation}, distance: {minPatrolDistance}-{maxPatrolDistance}";

        public Vector3 GetPatrolPoint() =>
            mode == PatrolMode.OrbitObject ? orbitObject.WorldPosition : patrolPoint;
    }
}
