/*
 * Scales a float by a random factor from 0 to 2, drawn from Unity's global random state or a given
 * System.Random.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Utils {
	public static class FloatExtensions {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float Jitter(this float val) {
			// E.g. 10 gives 0..20.
			var shuffleResult = UnityEngine.Random.value*2 - 1;
			return val * (1+ shuffleResult);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float Jitter(this float val, System.Random random) {
			var shuffleResult = (float)random.NextDouble()*2 - 1;

			return val * (1 + shuffleResult);
		}
	}
}
