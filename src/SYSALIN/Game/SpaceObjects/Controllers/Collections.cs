using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The colliders that NPC ships steer around.
    /// </summary>
    public static class Collections
    {
        public static readonly HashSet<Collider> AvoidanceColliders = new HashSet<Collider>();

        /// <summary>
        /// Makes the collider one that NPC ships steer around.
        /// </summary>
        public static void EnableAvoidanceLayerFor(Collider collider)
        {
            if (collider != null)
            {
                AvoidanceColliders.Add(collider);
            }
        }
    }
}
