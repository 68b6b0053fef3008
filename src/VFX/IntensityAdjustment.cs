using UnityEngine;

namespace VFX
{
    /// <summary>
    /// A colour scaled to a brightness amount, channel by channel; alpha is kept.
    /// </summary>
    public readonly struct IntensityAdjustment
    {
        public readonly float Red;
        public readonly float Green;
        public readonly float Blue;
        public readonly float Alpha;

        public IntensityAdjustment(Color source, float amount)
        {
            Red = source.r * amount;
            Green = source.g * amount;
            Blue = source.b * amount;
            Alpha = source.a;
        }
    }
}
