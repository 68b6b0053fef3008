using System;
using UnityEngine;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The NPC's place in the world and the notice of its craft's death.
    /// </summary>
    public partial class NpcAI
    {
        /// <summary>
        /// The NPC's transform in the world (position, rotation).
        /// </summary>
        public Transform world => transform;

        /// <summary>
        /// Raised with the NPC's orbit object when that object is destroyed.
        /// </summary>
        public event Action<OrbitObject> onDeath
        {
            add
            {
                if (OrbitObject != null)
                    OrbitObject.OnDestroyed += value;
            }
            remove
            {
                if (OrbitObject != null)
                    OrbitObject.OnDestroyed -= value;
            }
        }
    }
}
