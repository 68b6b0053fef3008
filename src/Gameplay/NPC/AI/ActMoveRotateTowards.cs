using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Flies to a point and turns to face a target, with an optional time limit: MaxDurationMs is
    /// measured from actionStartTimestamp, both in milliseconds.
    /// </summary>
    public class ActMoveRotateTowards : ActBaseMove
    {
        public DataPathToPointAndAim aimPathData;
        public OrbitObject           Target;
        public bool                  IsTimeLimited;
        public int                   MaxDurationMs;
        public Vector3               movePoint;
        public Vector3               relativeTargetPoint;
        public FITowardsTarget       towardsTargetInstruction;
        public FIStopAndRotateTo     rotateTowardsInstruction;
        public bool                  reachedFlightPositionTarget;
        public int                   actionStartTimestamp;
    }
}
