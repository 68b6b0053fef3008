using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Angle, vector and quaternion helpers for the perspective angles the pivots use: x is the
    /// pitch and y the yaw, in degrees.
    /// </summary>
    public static class AVQ
    {
        /// <summary>
        /// Drops the z part of a vector of angles.
        /// </summary>
        public static Vector2 V3ToV2(Vector3 angles)
        {
            return new Vector2(angles.x, angles.y);
        }

        /// <summary>
        /// Wraps both angles into [0, 360).
        /// </summary>
        public static Vector2 NormalizeDegrees(this Vector2 angles)
        {
            return new Vector2(NormalizeDegrees(angles.x), NormalizeDegrees(angles.y));
        }

        public static float NormalizeDegrees(float angle)
        {
            return (angle % 360f + 360f) % 360f;
        }
    }
}
