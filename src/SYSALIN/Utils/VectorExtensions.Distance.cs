using UnityEngine;

namespace SYSALIN.Utils
{
    public static partial class VectorExtensions
    {
        /// <summary>
        /// The distance between the two points.
        /// </summary>
        public static float DistanceTo(this Vector3 a, Vector3 b)
        {
            return Vector3.Distance(a, b);
        }
    }
}
