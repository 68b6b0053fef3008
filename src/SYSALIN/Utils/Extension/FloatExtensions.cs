using UnityEngine;

namespace SYSALIN.Utils.Extension
{
    /// <summary>
    /// Angles, in degrees, applied to directions.
    /// </summary>
    public static class FloatExtensions
    {
        /// <summary>
        /// <paramref name="direction"/> turned by this angle around the axis that lies
        /// <paramref name="axisAngle"/> degrees from it toward up (90: a level direction turns
        /// around world up).
        /// </summary>
        public static Vector3 RotateDirectionBy(this float angle, Vector3 direction, float axisAngle)
        {
            var side = Vector3.Cross(direction, Vector3.up);
            var axis = Quaternion.AngleAxis(axisAngle, side) * direction;
            return Quaternion.AngleAxis(angle, axis) * direction;
        }
    }
}
