using UnityEngine;

namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// Orbit geometry of space objects: they circle the sector's origin in the horizontal plane.
    /// </summary>
    public static class SpaceObjectOrbit
    {
        /// <summary>
        /// The unit direction an object at the given world position moves in along its orbit
        /// (counter-clockwise seen from above); zero at the origin, where there is no orbit.
        /// </summary>
        public static Vector3 CalculateOrbitalDirection(Vector3 worldPosition)
        {
            Vector3 radial = new Vector3(worldPosition.x, 0f, worldPosition.z);
            if (radial.sqrMagnitude < Mathf.Epsilon)
            {
                return Vector3.zero;
            }

            return Vector3.Cross(Vector3.up, radial).normalized;
        }
    }
}
