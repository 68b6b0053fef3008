/*
 * Tests whether two directions are less than 90 degrees apart by the sign of their dot product.
 * Perpendicular directions, or a zero vector, give false.
 */
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// Angles between directions.
    /// </summary>
    public static class ExtendedMath
    {
        public static bool IsAngleLessThan90Degrees(Vector3 a, Vector3 b)
        {
            return Vector3.Dot(a, b) > 0f;
        }
    }
}
