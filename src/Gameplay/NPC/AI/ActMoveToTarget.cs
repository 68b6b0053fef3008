using System;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Moves towards an OrbitObject; Target is not serialized by Unity and must be assigned at
    /// runtime.
    /// </summary>
    [Serializable]
    public class ActMoveToTarget : ActBaseMove
    {
        [NonSerialized]
        public OrbitObject                Target;
        public DataPathCalculatorToTarget toTargetPathData;
        public FITowardsTarget            towardsTargetInstruction;
    }
}
