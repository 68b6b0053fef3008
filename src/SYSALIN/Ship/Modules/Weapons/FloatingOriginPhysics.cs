using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// The shift of the floating origin: world positions are kept relative to it.
    /// </summary>
    public class FloatingOriginPhysics
    {
        /// <summary>
        /// The floating origin in use; null when the world does not shift.
        /// </summary>
        public static FloatingOriginPhysics instance;

        public Vector3 Offset;

        public static Vector3 GetAdjustedPosition(Vector3 position)
        {
            return instance != null ? position - instance.Offset : position;
        }
    }
}
