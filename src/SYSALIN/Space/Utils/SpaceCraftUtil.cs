using UnityEngine;

namespace SYSALIN.Space.Utils
{
    /// <summary>
    /// Where spacecraft look and aim.
    /// </summary>
    public static class SpaceCraftUtil
    {
        /// <summary>
        /// The point a craft at <paramref name="from"/> looks at to face <paramref name="target"/>:
        /// the target carried <paramref name="distance"/> units along <paramref name="direction"/>.
        /// </summary>
        public static Vector3 GetProjectedLookPosition(Vector3 from, Vector3 target, Vector3 direction, float distance)
        {
            return target + direction.normalized * distance;
        }
    }
}
