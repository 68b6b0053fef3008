using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Angle helpers for rotations.
    /// </summary>
    public static class QuaternionHelper
    {
        /// <summary>
        /// The yaw (x) and pitch (y) of Euler angles, each wrapped into (-180, 180].
        /// </summary>
        public static Vector2 GetYawPitch(Vector3 eulerAngles)
        {
            return new Vector2(Wrap(eulerAngles.y), Wrap(eulerAngles.x));
        }

        public static float Wrap(float angle)
        {
            angle = (angle % 360f + 360f) % 360f;
            return angle > 180f ? angle - 360f : angle;
        }
    }
}
