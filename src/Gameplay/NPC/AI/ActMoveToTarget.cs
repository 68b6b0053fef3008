/*
 * Chases an OrbitObject by aiming a single towards-target instruction at the target's current
 * position on each tick. It reports done when there is no target, or once the target is within the
 * path's reach distance.
 */
using System;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    [Serializable]
    public class ActMoveToTarget : ActBaseMove
    {
        [NonSerialized]
        public OrbitObject                Target;
        public DataPathCalculatorToTarget toTargetPathData;
        public FITowardsTarget            towardsTargetInstruction;

        /// <summary>
        /// Flies towards the target where it is now.
        /// </summary>
        public override void Tick()
        {
            if (Target == null)
            {
                return;
            }

            // The path data is refreshed here so IsDone can read its reach distance. Before the
            // first tick with a target, the reach counts as 0.
            toTargetPathData ??= new DataPathCalculatorToTarget();
            toTargetPathData.FromPoint = CurrentPosition;
            toTargetPathData.ToPoint = Target.Position;
            towardsTargetInstruction ??= new FITowardsTarget();
            towardsTargetInstruction.NearTarget = Target.Position;
            towardsTargetInstruction.FarTarget = Target.Position;
            FlyBy(towardsTargetInstruction);
        }

        /// <summary>
        /// True without a target, or once it lies within the path's reach distance.
        /// </summary>
        public override bool IsDone()
        {
            if (Target == null)
            {
                return true;
            }
            float reach = toTargetPathData != null ? toTargetPathData.ReachDistance : 0f;
            return Vector3.Distance(CurrentPosition, Target.Position) <= reach;
        }
    }
}
