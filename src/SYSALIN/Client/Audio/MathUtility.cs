using UnityEngine;

namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// Stepping of normalised [0, 1] values that drive audio parameters.
    /// </summary>
    public static class MathUtility
    {
        /// <summary>
        /// Lowers value by amount, stopping at 0.
        /// </summary>
        public static float Decrease(float value, float amount)
        {
            return Mathf.Max(0f, value - amount);
        }

        /// <summary>
        /// Raises value to the next whole multiple of interval, stopping at 1. With an interval of
        /// 0.25, 0.3 becomes 0.5 and 0.5 becomes 0.75.
        /// </summary>
        public static float Increase(float value, float interval)
        {
            if (interval <= 0f)
            {
                return Mathf.Min(value, 1f);
            }

            float next = (Mathf.Floor(value / interval) + 1f) * interval;
            return Mathf.Min(next, 1f);
        }
    }
}
