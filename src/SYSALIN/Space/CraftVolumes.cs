using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The world space a craft fills: the box around its colliders and renderers.
    /// </summary>
    public class CraftVolumes
    {
        public Bounds Bounds;

        public CraftVolumes(Bounds bounds)
        {
            Bounds = bounds;
        }

        /// <summary>
        /// The step out along <paramref name="direction"/> that the volume takes up: the direction
        /// scaled to the box's reach that way, so a neighbour placed that much further out clears
        /// it. Zero for a zero direction.
        /// </summary>
        public Vector3 ExtentEncapsulating(Vector3 direction)
        {
            if (direction.sqrMagnitude <= 0f) return Vector3.zero;
            var unit = direction.normalized;
            var extents = Bounds.extents;
            float reach = Mathf.Abs(unit.x) * extents.x + Mathf.Abs(unit.y) * extents.y + Mathf.Abs(unit.z) * extents.z;
            return unit * reach;
        }
    }
}
