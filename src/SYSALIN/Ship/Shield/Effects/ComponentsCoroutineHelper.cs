using System;
using System.Collections;
using UnityEngine;

namespace Components
{
    /// <summary>
    /// Deferred calls run as coroutines of their owner, so the owner's StopAllCoroutines cancels
    /// them.
    /// </summary>
    public static class CoroutineHelper
    {
        /// <summary>
        /// Calls back on the owner's next frame; the result tells whether that frame came within
        /// <paramref name="timeout"/> seconds.
        /// </summary>
        public static Coroutine StartCoroutine(MonoBehaviour owner, Action<bool> callback, float timeout)
        {
            return owner.StartCoroutine(NextFrame(callback, timeout));
        }

        private static IEnumerator NextFrame(Action<bool> callback, float timeout)
        {
            float start = Time.time;
            yield return null;
            callback?.Invoke(Time.time - start <= timeout);
        }
    }
}
