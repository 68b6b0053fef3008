using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Defines a set of abilities to be executed when the AI spawnable enters a specific phase.
    /// </summary>
    [Serializable]
    public class PhaseDrivenAbilities
    {
        public int PhaseIndex;
        
        /// <summary>
        /// Indices, not references; reordering the ability list changes which ability each entry
        /// means.
        /// </summary>
        public List<int> AbilityIndices;
    }
}
