using System;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Defines a value after which the next phase will be entered.
    /// </summary>
    [Serializable]
    public class AIHpDrivenPhaseTransition
    {
        /// <summary>
        /// No Range attribute, so Inspector input for this percent is not clamped.
        /// </summary>
        public float HPThresholdPercent;
        public int PhaseIndex;
    }
}
