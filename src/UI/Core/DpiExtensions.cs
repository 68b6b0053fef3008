using UnityEngine;

namespace UI.Core
{
    /// <summary>
    /// Converts UI lengths between the screen's pixel density and the default density the UI is
    /// authored at.
    /// </summary>
    public static class DpiExtensions
    {
        public const float DEFAULT_DPI = 96f;

        /// <summary>
        /// A length measured at the screen's density, as the same physical length at DEFAULT_DPI.
        /// An unknown density (0) leaves the length as it is.
        /// </summary>
        public static float ConvertFromDensityToDefaultDPI(this float value)
        {
            float dpi = Screen.dpi;
            if (dpi <= 0f)
            {
                return value;
            }

            return value * DEFAULT_DPI / dpi;
        }
    }
}
