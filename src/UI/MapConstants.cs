namespace UI
{
    using UnityEngine;

    /// <summary>
    /// Layout and animation values of the map-style button rows (settings entries, map lists).
    /// </summary>
    public static class MapConstants
    {
        /// <summary>
        /// Pixels a focused row slides to the right.
        /// </summary>
        public const float MapButtonSelectedOffset = 12f;

        /// <summary>
        /// The focus slide's delay (x) and duration (y) in seconds.
        /// </summary>
        public static readonly Vector2 MapButtonSelectedAnimCurve = new Vector2(0f, 0.15f);
    }
}
