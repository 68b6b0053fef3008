/*
 * Moves the NPC in two phases: it flies to movePoint until within the path's MoveRange, then turns
 * to face the aim point. Tick gives one flight instruction per call through the base FlyBy. IsDone
 * checks the time limit and the facing angle. Reset clears the phase flag and start time so the
 * action can run again.
 */
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class ActMoveRotateTowards : ActBaseMove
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

        /// <summary>
        /// Flies to movePoint, then turns to face the target (offset by relativeTargetPoint).
        /// </summary>
        public override void Tick()
        {
            if (actionStartTimestamp == 0)
            {
                // The start time is stamped on the first tick, so the time limit counts from when
                // the action first runs.
                actionStartTimestamp = DeterministicTickRate.ElapsedTimeMilliseconds;
            }

            // Without path data the reach is 0, so the phase switches only at the exact point.
            // Once switched, it never switches back, even if the NPC drifts away.
            float reach = aimPathData != null ? aimPathData.MoveRange : 0f;
            if (!reachedFlightPositionTarget && Vector3.Distance(CurrentPosition, movePoint) <= reach)
            {
                reachedFlightPositionTarget = true;
            }

            if (!reachedFlightPositionTarget)
            {
                towardsTargetInstruction ??= new FITowardsTarget();
                towardsTargetInstruction.NearTarget = movePoint;
                towardsTargetInstruction.FarTarget = movePoint;
                FlyBy(towardsTargetInstruction);
                return;
            }

            Vector3 toAim = AimPoint - CurrentPosition;
            // At the aim point no facing can be derived, so no instruction is given that tick.
            if (toAim == Vector3.zero)
            {
                return;
            }
            rotateTowardsInstruction ??= new FIStopAndRotateTo();
            rotateTowardsInstruction.TargetRotation = Quaternion.LookRotation(toAim);
            FlyBy(rotateTowardsInstruction);
        }

        /// <summary>
        /// The point to face: the target's position plus the offset, or the offset alone without
        /// a target.
        /// </summary>
        public Vector3 AimPoint => Target != null ? Target.Position + relativeTargetPoint : relativeTargetPoint;

        /// <summary>
        /// True when the time limit has run out, or once at the point and facing the aim within
        /// the path's allowed degrees.
        /// </summary>
        public override bool IsDone()
        {
            // A timestamp of 0 means Tick has not run yet, so the limit cannot expire before the
            // first tick. For example, started at 1000 ms with MaxDurationMs 3000, the action is
            // done from 4000 ms.
            if (IsTimeLimited && actionStartTimestamp != 0
                && DeterministicTickRate.ElapsedTimeMilliseconds - actionStartTimestamp >= MaxDurationMs)
            {
                return true;
            }
            if (!reachedFlightPositionTarget || Controller == null || Controller.Transform == null)
            {
                return false;
            }
            Vector3 toAim = AimPoint - CurrentPosition;
            float allowed = aimPathData != null ? aimPathData.MaxDegreeOffset : 0f;
            // Done when the controller's forward is within MaxDegreeOffset of the aim, or when the
            // NPC sits at the aim point. Without path data only an exact heading counts.
            return toAim == Vector3.zero || Vector3.Angle(Controller.Forward, toAim) <= allowed;
        }

        public override void Reset()
        {
            reachedFlightPositionTarget = false;
            actionStartTimestamp = 0;
        }
    }
}
