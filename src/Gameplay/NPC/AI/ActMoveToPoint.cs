using System;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Moves to a world point; TargetPoint is not serialized by Unity, so it must be assigned each
    /// time the action is used.
    /// </summary>
    [Serializable]
    public partial class ActMoveToPoint : ActBaseMove
    {
        [NonSerialized]
        public Vector3                    TargetPoint;
        public DataPathCalculatorToTarget toTargetPathData;
        public FITowardsTarget            towardsTargetInstruction;
        public FIStop                     stopInstruction;

        /// <summary>
        /// Starts the move to the point; any point can be flown to.
        /// </summary>
        public bool TryActivateAction(Vector3 point)
        {
            TargetPoint = point;
            return true;
        }

        /// <summary>
        /// Runs one step of the move; false once the point is reached and the move has stopped,
        /// which is announced through NpcAI.OnFinishedTravelling.
        /// </summary>
        public bool ExecuteBehaviour()
        {
            Tick();
            if (IsDone())
            {
                NpcAI.NotifyFinishedTravelling();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs one step of the move to the given point; false once it is reached.
        /// </summary>
        public bool ExecuteBehaviour(Vector3 point)
        {
            TargetPoint = point;
            return ExecuteBehaviour();
        }

        /// <summary>
        /// Flies towards the point, and comes to rest once it is reached.
        /// </summary>
        public override void Tick()
        {
            toTargetPathData ??= new DataPathCalculatorToTarget();
            toTargetPathData.FromPoint = CurrentPosition;
            toTargetPathData.ToPoint = TargetPoint;
            if (IsDone())
            {
                stopInstruction ??= new FIStop();
                FlyBy(stopInstruction);
                return;
            }

            towardsTargetInstruction ??= new FITowardsTarget();
            towardsTargetInstruction.NearTarget = TargetPoint;
            towardsTargetInstruction.FarTarget = TargetPoint;
            FlyBy(towardsTargetInstruction);
        }

        /// <summary>
        /// True once the point lies within the path's reach distance.
        /// </summary>
        public override bool IsDone()
        {
            float reach = toTargetPathData != null ? toTargetPathData.ReachDistance : 0f;
            return Vector3.Distance(CurrentPosition, TargetPoint) <= reach;
        }
    }
}
