using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// Timing shared by the ship's physics code.
    /// </summary>
    public static class PhysicsUtility
    {
        /// <summary>
        /// Seconds between physics refreshes: the fixed time step.
        /// </summary>
        public static float PhysicsRefresh => Time.fixedDeltaTime;
    }
}
