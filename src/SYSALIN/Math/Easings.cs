using UnityEngine;

namespace SYSALIN.Math
{
    /// <summary>
    /// Easing curves over a progress value from 0 to 1: each maps 0 to 0 and 1 to 1 and shapes
    /// the way in between.
    /// </summary>
    public static class Easings
    {
        /// <summary>
        /// The curves an inspector field can pick.
        /// </summary>
        public enum Functions
        {
            Linear,
            QuadraticEaseIn,
            QuadraticEaseOut,
            QuadraticEaseInOut,
            CubicEaseIn,
            CubicEaseOut,
            CubicEaseInOut,
            SineEaseIn,
            SineEaseOut,
            SineEaseInOut,
            ExpoEaseIn,
            ExpoEaseOut,
            ExpoEaseInOut,
            BackEaseIn,
            BackEaseOut,
            BackEaseInOut
        }

        private const float BackOvershoot = 1.70158f;

        /// <summary>
        /// The value of the chosen curve at progress <paramref name="p"/>.
        /// </summary>
        public static float Interpolate(float p, Functions function)
        {
            switch (function)
            {
                case Functions.QuadraticEaseIn: return p * p;
                case Functions.QuadraticEaseOut: return -(p * (p - 2f));
                case Functions.QuadraticEaseInOut: return p < 0.5f ? 2f * p * p : -2f * p * p + 4f * p - 1f;
                case Functions.CubicEaseIn: return p * p * p;
                case Functions.CubicEaseOut:
                {
                    float f = p - 1f;
                    return f * f * f + 1f;
                }
                case Functions.CubicEaseInOut:
                {
                    if (p < 0.5f) return 4f * p * p * p;
                    float f = 2f * p - 2f;
                    return 0.5f * f * f * f + 1f;
                }
                case Functions.SineEaseIn: return Mathf.Sin((p - 1f) * Mathf.PI * 0.5f) + 1f;
                case Functions.SineEaseOut: return Mathf.Sin(p * Mathf.PI * 0.5f);
                case Functions.SineEaseInOut: return 0.5f * (1f - Mathf.Cos(p * Mathf.PI));
                case Functions.ExpoEaseIn: return p <= 0f ? 0f : Mathf.Pow(2f, 10f * (p - 1f));
                case Functions.ExpoEaseOut: return p >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * p);
                case Functions.ExpoEaseInOut: return ExpoEaseInOut(p);
                case Functions.BackEaseIn: return EaseInBack(p);
                case Functions.BackEaseOut: return 1f - EaseInBack(1f - p);
                case Functions.BackEaseInOut:
                    return p < 0.5f ? 0.5f * EaseInBack(2f * p) : 0.5f * (2f - EaseInBack(2f - 2f * p));
                default: return p;
            }
        }

        /// <summary>
        /// The value eased by the chosen curve, as an extension of the value itself.
        /// </summary>
        public static float SimpleAveaging(this float p, Functions function)
        {
            return Interpolate(p, function);
        }

        public static float ExpoEaseInOut(float p)
        {
            if (p <= 0f || p >= 1f) return Mathf.Clamp01(p);
            return p < 0.5f
                ? 0.5f * Mathf.Pow(2f, 20f * p - 10f)
                : -0.5f * Mathf.Pow(2f, -20f * p + 10f) + 1f;
        }

        /// <summary>
        /// Starts by pulling back below 0, then speeds up to 1.
        /// </summary>
        public static float EaseInBack(float p)
        {
            return p * p * ((BackOvershoot + 1f) * p - BackOvershoot);
        }
    }
}
