/*
 * Numeric helpers: modulo that stays non-negative for a positive divisor, Gaussian sampling,
 * linear range remapping and weighted random selection from a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

#nullable enable
namespace SYSALIN.Math {
    public static partial class MathUtils {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double EuclidianModulo(double a, double b) {
            // Floors the quotient, e.g. a=-7, b=3: Floor(-2.33)=-3, -7-(-9)=2, where % would give
            // -1.
            return a - (b * System.Math.Floor(a/b));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Mod(long x, long m) {
            // Shifts C#'s signed remainder into range, e.g. x=-7, m=3: -7%3=-1, (-1+3)%3=2.
            return (x % m + m) % m;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float NextGaussian(Random random, double mu = 0, double sigma = 1) {
            var u1 = random.NextDouble();
            var u2 = random.NextDouble();

            // Box-Muller transform using its sine branch, then scaled by sigma and shifted by mu.
            var rand_normal = mu + sigma * System.Math.Sqrt(-2.0 * System.Math.Log(u1)) * System.Math.Sin(2.0 * System.Math.PI * u2);

            return (float)rand_normal;
        }
        
        /// <summary>
        /// The longer side of a size, e.g. (400, 300) gives 400.
        /// </summary>
        public static float BiggestEdge(UnityEngine.Vector2 size) => System.Math.Max(size.x, size.y);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float Remap(float value, float aLow, float aHigh, float bLow, float bHigh) {
            // Linear and unclamped, e.g. 5 from 0..10 to 100..200 gives 150; inputs outside
            // aLow..aHigh extrapolate.
            return (value - aLow) / (aHigh - aLow) * (bHigh - bLow) + bLow;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TK RouletteWheelSelection<TK>(this IDictionary<TK, float> values) {
            if(values.Count == 1)
                return values.Keys.First();
            
            var total = 0f;

	        foreach (var weighting in values.Values) {
                total += weighting;
            }

            // Weights {a:1, b:3}: total 4; rand 2.5 is not below 1, becomes 1.5, which is below 3,
            // so b is chosen.
            var rand = Global.Random.NextDouble() * total;

	        foreach (var (primaryKey, weighting) in values) {
		        if (rand < weighting)
			        return primaryKey;
		        rand -= weighting;
	        }
            
	        // Reached only if rand never falls below a remaining weight; a key is then picked
	        // uniformly at random.
	        var rndKeyArr = new TK[values.Count];
	        values.Keys.CopyTo(rndKeyArr, 0);

	        return rndKeyArr[UnityEngine.Random.Range(0, rndKeyArr.Length)];
        }
    }
}
