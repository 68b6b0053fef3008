using System;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Movement action that keeps the ship anchored on a target; ReachDistance is excluded from
    /// Unity serialization and must be set at runtime.
    /// </summary>
    public class ActAnchorTarget : ActBaseMove
    {
        public OrbitObject              Target;
        public bool                     DoneWhenReachedDestination;
        [NonSerialized]
        public float                    ReachDistance;
        public DataPathCalculatorAnchor anchorData;
        public FITowardsTarget          towardsTargetInstruction;
    }
}
