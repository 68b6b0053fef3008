/*
 * Draws values from the range types with System.Random.
 */
using System;
using Unity.Mathematics;

namespace Utilities.Data
{
    public static class RangeExtensions
    {
        public static int Range(this System.Random random, IntRange range)
        {
            // Next excludes its upper bound, so Min 1 and Max 5 yield 1 to 4; it throws when Min
            // exceeds Max.
            return random.Next(range.Min, range.Max);
        }

        public static int Range(this System.Random random, CustomDistributionIntRange range)
        {
            return range.CustomDistribution.Pick(random.Next(), range.Min, range.Max);
        }
        
        public static float Range(this System.Random random, FloatRange range)
        {
            // NextDouble lies in [0, 1), so the result never quite reaches Max.
            return math.lerp(range.Min, range.Max, (float)random.NextDouble());
        }
    }
}
