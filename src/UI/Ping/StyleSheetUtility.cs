using UnityEngine;

namespace UI.Ping
{
    /// <summary>
    /// Angle arithmetic for the radial menus' layout.
    /// </summary>
    public static class StyleSheetUtility
    {
        /// <summary>
        /// The angle in radians brought into 0..2*PI.
        /// </summary>
        public static float WrapAngle(float radians)
        {
            float full = Mathf.PI * 2f;
            radians %= full;
            return radians < 0f ? radians + full : radians;
        }
    }
}
