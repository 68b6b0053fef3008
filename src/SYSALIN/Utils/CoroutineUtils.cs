/*
 * Builds Unity coroutines that run an action after a delay or at end of frame, and chains
 * coroutines so each starts after the previous finishes.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Utils {
	public static class CoroutineUtils {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerator StartCoroutine(this MonoBehaviour m, params IEnumerator[] actions) {
			// Yielding each started coroutine makes this routine wait for it, so the given
			// routines run strictly one after another.
			foreach (var e in actions) yield return m.StartCoroutine(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerator StartCoroutine(this MonoBehaviour m, params Action[] actions) {
			var routines = new IEnumerator[actions.Length];
			for (int i = 0; i < actions.Length; i++) {
				routines[i] = DelaySeconds(actions[i], 0);
			}
			// Resolves to the IEnumerator[] overload above; the returned sequence is not started
			// here, so the caller must start it.
			return m.StartCoroutine(routines);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerator DelaySeconds(Action action, float delay) {
			yield return WaitForSeconds(delay);

			action();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerator DelaySeconds(Action<int> action, int data, float delay) {
			yield return WaitForSeconds(delay);

			action(data);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerator WaitForSeconds(float time) {
			yield return new WaitForSeconds(time);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IEnumerator Do(Action action) {
			yield return new WaitForEndOfFrame();

			action();
		}
	}
}
