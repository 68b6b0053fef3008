using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SYSALIN.Utils {
	public static partial class CollectionExtensions {
		public static readonly System.Random shuffleRng = new System.Random();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T PopLast<T>(this IList<T> list) {
			var last = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			return last;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T Dequeue<T>(this Queue<object> q) {
			return (T) q.Dequeue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T GetNext<T>(this IEnumerator e) {
			return (T) e.Current;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T Random<T>(this IEnumerable<T> e) {
			// Enumerates the sequence twice, so lazy sources must yield the same items each time.
			var count = e.Count();
			// Throws on an empty sequence? No: Range(0, 0) returns 0, and the read after a failed
			// MoveNext is undefined for the enumerator.
			var index = UnityEngine.Random.Range(0, count);

			IEnumerator iter = e.GetEnumerator();

			// Advances index + 1 times so Current lands on the chosen element.
			for (int i = 0; i <= index; i++) {
				iter.MoveNext();
			}

			return (T) iter.Current;
		}

		/// <summary>
		/// An element picked at random; with a seed, the same seed picks the same element of the
		/// same list on every client. The default of T for an empty list.
		/// </summary>
		public static T GetRandomElement<T>(this IReadOnlyList<T> list, int? seed = null) {
			if (list == null || list.Count == 0) {
				return default;
			}
			int index = seed.HasValue ? new System.Random(seed.Value).Next(list.Count) : UnityEngine.Random.Range(0, list.Count);
			return list[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T RandomUsing<T>(this IEnumerable<T> enumerable, System.Random rand) {
			var count = enumerable.Count();
			var index = rand.Next(0, count);

			IEnumerator iter = enumerable.GetEnumerator();

			for (int i = 0; i <= index; i++) {
				iter.MoveNext();
			}

			return iter.GetNext<T>();
		}
		
		/// <summary>
		/// Returns an element from the sequence picked at random. The individual chances
		/// of choosing every individual element in the sequence is based off its weight returned from
		/// <paramref name="weightSelector"/>
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown when <paramref name="sequence"/> is empty.</exception>
		[PublicAPI]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T RandomElementByWeight<T>(this IEnumerable<T> sequence, Func<T, float> weightSelector) {
			// Weights should be non-negative; zero-weight items are only picked if the roll lands
			// exactly on their boundary.
			float totalWeight = sequence.Sum(weightSelector);
			// The weight we are after is a random value between 0 and the sum of all the weights
			float itemWeightIndex = UnityEngine.Random.value * totalWeight;
			float currentWeightIndex = 0;
 
			foreach(var item in from weightedItem in sequence select new {Value = weightedItem, Weight = weightSelector(weightedItem)}) {
				currentWeightIndex += item.Weight;

				// If we've hit or passed the weight we are after for this item then it's the one we want....
				if(currentWeightIndex >= itemWeightIndex)
					return item.Value;
			}
		 
			throw new InvalidOperationException($"Empty {nameof(sequence)}");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Shuffle<T>(this IList<T> list) {
			int n = list.Count;
			// ReSharper disable once InconsistentNaming
			while (n > 1) {
				n--;
				// Fisher-Yates: k ranges over 0..n inclusive so an element can stay in place.
				int k = UnityEngine.Random.Range(0, n + 1);
				(list[k], list[n]) = (list[n], list[k]);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShuffleUsing<T>(this IList<T> list, System.Random random) {
			int n = list.Count;
			// ReSharper disable once InconsistentNaming
			while (n > 1) {
				n--;
				int k = random.Next(0, n + 1);
				(list[k], list[n]) = (list[n], list[k]);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShuffleUnityRandom<T>(this IList<T> list, int seed) {
			int n = list.Count;
			
			// Reseeds Unity's global random state, which changes every later UnityEngine.Random
			// result in the game.
			UnityEngine.Random.InitState(seed);
			// ReSharper disable once InconsistentNaming
			while (n > 1) {
				n--;
				int k = UnityEngine.Random.Range(0, n + 1);
				(list[k], list[n]) = (list[n], list[k]);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetLength<T>(this IList<T> list, int length) {
			while (list.Count < length) {
				// Grows with default values and trims from the end; a negative length empties the
				// list.
				list.Add(default);
			}

			while (list.Count > length) {
				list.RemoveAt(list.Count-1);
			}
		}
	}
}
