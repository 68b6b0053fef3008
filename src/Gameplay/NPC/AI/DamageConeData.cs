using UnityEngine;
using System;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Container for determining how cone based damage should orient itself and what its radius should be around our
    /// primary reference location used as an origin location. 
    /// </summary>
    [Serializable]
    public partial class DamageConeData
    {
        /// <summary>
        /// Hidden yet still serialized, unlike the cylinder direction, which is NonSerialized.
        /// </summary>
        [HideInInspector]
        public Vector3 NormalizedDirectionConeBeingCasted;
        public float ConeAngle;
    }
}
