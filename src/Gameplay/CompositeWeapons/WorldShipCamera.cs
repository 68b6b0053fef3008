using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Conversions between world directions and the angles of the ship's view.
    /// </summary>
    public static class WorldShipCamera
    {
        /// <summary>
        /// The pitch (x) and yaw (y) in degrees that look along the direction; z is zero.
        /// </summary>
        public static Vector3 V3ToAng(Vector3 direction)
        {
            if (direction.sqrMagnitude < Mathf.Epsilon)
                return Vector3.zero;

            var dir = direction.normalized;
            var pitch = -Mathf.Asin(Mathf.Clamp(dir.y, -1f, 1f)) * Mathf.Rad2Deg;
            var yaw = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
            return new Vector3(pitch, yaw, 0f);
        }
    }
}
