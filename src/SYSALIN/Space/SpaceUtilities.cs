using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Fixed places of the space scene.
    /// </summary>
    public static class SpaceUtilities
    {
        /// <summary>
        /// The origin of the floating world, where scene-wide objects (spawners and the like) are placed.
        /// </summary>
        public static readonly Vector3 ORIGIN_FLOATING_TRANSFORM = Vector3.zero;
    }
}
