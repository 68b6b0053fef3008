using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Picks flight directions that head toward the move point while turning toward the aim point
    /// once the two diverge.
    /// </summary>
    public class DataPathToPointAndAim : DataPathCalculator
    {
        public Vector3 TargetMovePoint;
        public Vector3 TargetAimPoint;
        public float MaxDegreeOffset;
        public float MaxDistanceOffset;
        public float MoveRange;
        public float RotatedOffsetRange;
        /// <summary>
        /// The NPC flying this path; its forward stands in for an aim too short to use.
        /// </summary>
        public NpcAI AI;

        /// <summary>
        /// From FromPoint to the move point.
        /// </summary>
        public Vector3 Next => TargetMovePoint - FromPoint;

        /// <summary>
        /// From FromPoint to the aim point.
        /// </summary>
        public Vector3 Aim => TargetAimPoint - FromPoint;

        public override Vector3 GetNextNearDirection()
        {
            return Next.normalized;
        }

        public override Vector3 GetNextFarDirection()
        {
            var nextAim = Aim;
            // An aim shorter than 0.1 units has no usable direction, so the ship's current forward
            // stands in for it.
            if (nextAim.sqrMagnitude < 0.01f)
                nextAim = AI.transform.forward;

            var nextMove = ((TargetAimPoint - TargetMovePoint).normalized * 1000);
            // Within 30 degrees of the aim, or with move and aim points together, the path
            // direction is kept; otherwise the ship faces from the move point toward the aim
            // point.
            if (nextMove.sqrMagnitude < 0.01f || Vector3.Angle(nextAim.normalized, nextMove.normalized) < 30)
                return Next.normalized;
            else
                return nextMove.normalized;
        }

        public override (Vector3 Direction, Vector3 PointPosition) GetDirectionData()
        {
            return (GetNextNearDirection(), GetNextFarDirection());
        }
    }
}
