using UnityEngine;

namespace VFX
{
    /// <summary>
    /// Debug drawing for the impulse-jump effects.
    /// </summary>
    public static class ImpulseEffectsController
    {
        /// <summary>
        /// Draws the ray from the origin: to the hit point in red when it hit something, else a
        /// short stretch along the direction in green.
        /// </summary>
        public static void DrawDebugRaycast(Vector3 origin, Vector3 direction, RaycastHit hit)
        {
            if (hit.collider != null)
            {
                Debug.DrawLine(origin, hit.point, Color.red);
            }
            else
            {
                Debug.DrawRay(origin, direction, Color.green);
            }
        }
    }
}
