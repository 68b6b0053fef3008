using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Float helpers of the marker elements: a tolerant equality and distances written with SI
    /// prefixes.
    /// </summary>
    public static class MarkerFloatExtensions
    {
        /// <summary>
        /// Equal within a small tolerance, for values built up by repeated float steps.
        /// </summary>
        public static bool ImpreciseE(this float a, float b, float tolerance = 0.0001f)
        {
            return Mathf.Abs(a - b) <= tolerance;
        }

        /// <summary>
        /// 950 with "m" gives "950m", 1500 gives "1.5km", 2000000 gives "2Mm".
        /// </summary>
        public static string ToSIString(this float value, string unit)
        {
            float abs = Mathf.Abs(value);
            if (abs >= 1e9f)
                return (value / 1e9f).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + "G" + unit;
            if (abs >= 1e6f)
                return (value / 1e6f).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + "M" + unit;
            if (abs >= 1e3f)
                return (value / 1e3f).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + "k" + unit;
            return value.ToString("0", System.Globalization.CultureInfo.InvariantCulture) + unit;
        }
    }
}
