using System;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Moves to a world point; TargetPoint is not serialized by Unity, so it must be assigned each
    /// time the action is used.
    /// </summary>
    [Serializable]
    public class ActMoveToPoint : ActBaseMove
    {
        [NonSerialized]
        public Vector3                    TargetPoint;
        public DataPathCalculatorToTarget toTargetPathData;
        public FITowardsTarget            towardsTargetInstruction;
        public FIStop                     stopInstruction;
    }
}
