using System;
using UnityEngine;

namespace Utilities.Data
{
    /// <summary>
    /// Odds over a span of whole numbers, given as a curve: a uniform roll from 0 to 1 is passed
    /// through Curve, and the result (0 to 1) places the pick between the lowest and highest
    /// number. The default straight line gives every number the same odds.
    /// </summary>
    [Serializable]
    public class IntDistribution
    {
        public AnimationCurve Curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        /// <summary>
        /// The number for this seed, from min to max; the same seed always gives the same number.
        /// </summary>
        public int Pick(int seed, int min, int max)
        {
            if (max <= min)
            {
                return min;
            }

            float roll = (float)new System.Random(seed).NextDouble();
            float position = Mathf.Clamp01(Curve != null ? Curve.Evaluate(roll) : roll);
            return min + Mathf.Min(max - min, Mathf.FloorToInt(position * (max - min + 1)));
        }
    }
}
