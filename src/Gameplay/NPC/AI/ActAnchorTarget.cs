using System;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Movement action that keeps the ship anchored on a target; ReachDistance is excluded from
    /// Unity serialization and must be set at runtime.
    /// </summary>
    public partial class ActAnchorTarget : ActBaseMove
    {
        public OrbitObject              Target;
        public bool                     DoneWhenReachedDestination;
        [NonSerialized]
        public float                    ReachDistance;
        public DataPathCalculatorAnchor anchorData;
        public FITowardsTarget          towardsTargetInstruction;

        /// <summary>
        /// Flies to the target and keeps close to it.
        /// </summary>
        public override void Tick()
        {
            if (Target == null)
            {
                return;
            }

            towardsTargetInstruction ??= new FITowardsTarget();
            towardsTargetInstruction.NearTarget = Target.Position;
            towardsTargetInstruction.FarTarget = Target.Position;
            FlyBy(towardsTargetInstruction);
        }

        /// <summary>
        /// True without a target; with DoneWhenReachedDestination, also once the target lies within
        /// ReachDistance. Otherwise the anchoring goes on.
        /// </summary>
        public override bool IsDone()
        {
            if (Target == null)
            {
                return true;
            }
            return DoneWhenReachedDestination && Vector3.Distance(CurrentPosition, Target.Position) <= ReachDistance;
        }
    }
}
