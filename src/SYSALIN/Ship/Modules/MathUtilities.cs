using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Small number helpers for reading stick input.
    /// </summary>
    public static class MathUtilities
    {
        /// <summary>
        /// Zero for a value closer to zero than the threshold (stick drift), else the value.
        /// </summary>
        public static float RemovePseudoZeroValue(float value, float threshold)
        {
            return Mathf.Abs(value) < threshold ? 0f : value;
        }

        /// <summary>
        /// Whether the value lies within the range of zero.
        /// </summary>
        public static bool IsWithinRange(float value, float range)
        {
            return Mathf.Abs(value) <= range;
        }
    }
}
