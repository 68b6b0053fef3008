using UnityEngine;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// Geometry of spheres used by the room tests.
    /// </summary>
    public static class SolarMath
    {
        /// <summary>
        /// True when the spheres overlap; the hit point is the point of the second sphere's
        /// surface nearest the first sphere's centre.
        /// </summary>
        public static bool SphereSphereIntersect(Vector3 center, float radius, Vector3 otherCenter, float otherRadius, out Vector3 hitPoint)
        {
            Vector3 toCenter = center - otherCenter;
            float distance = toCenter.magnitude;
            hitPoint = distance > 0f ? otherCenter + toCenter / distance * otherRadius : otherCenter;
            return distance <= radius + otherRadius;
        }
    }
}
