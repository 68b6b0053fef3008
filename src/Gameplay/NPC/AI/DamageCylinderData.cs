using UnityEngine;
using System;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Container for always going up from a primary origin location for a cylinder radius. 
    /// </summary>
    [Serializable]
    public struct DamageCylinderData
    {
        /// <summary>
        /// Never serialized, so this stays Vector3.zero until set at runtime.
        /// </summary>
        [NonSerialized] public Vector3 NormalizedDirectionCylinderBeingCasted;
        public float CylinderRadius;
    }
}
