using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    public static partial class ProjectileUtils
    {
        /// <summary>
        /// Whether the weapons' debug rays are drawn.
        /// </summary>
        public static bool DrawDebugRays;

        /// <summary>
        /// Whether a turret on the pivot may fire at something that far away: any distance it can
        /// measure, when it has a pivot.
        /// </summary>
        public static bool IsInTurretFiringConstraints(WeaponPivot pivot, float distance)
        {
            return pivot != null && !float.IsNaN(distance) && distance >= 0f;
        }

        public static bool IsWithinTargetingConstraints(float range, float minRange, float maxRange)
        {
            return range >= minRange && range <= maxRange;
        }

        /// <summary>
        /// Draws a debug line from one point to the other while the debug rays are on.
        /// </summary>
        public static void DrawNoisyDebugRay(Vector3 from, Vector3 to, Color color)
        {
            if (DrawDebugRays)
                Debug.DrawLine(from, to, color);
        }
    }
}
