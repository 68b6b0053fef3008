using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// Positions adjusted for the floating origin.
    /// </summary>
    public static class FloatingOriginUtils
    {
        public static Vector3 GetAdjustedPosition(Vector3 position)
        {
            return FloatingOriginPhysics.GetAdjustedPosition(position);
        }
    }
}
