using System;
using System.Collections;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Invoke with a method rather than a method's name.
    /// </summary>
    public static class MonoBehaviourInvokeExtensions
    {
        /// <summary>
        /// Calls the action once the delay in seconds has passed, while the behaviour lives.
        /// </summary>
        public static Coroutine Invoke(this MonoBehaviour behaviour, Action action, float delay)
        {
            return behaviour.StartCoroutine(InvokeAfter(action, delay));
        }

        private static IEnumerator InvokeAfter(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action?.Invoke();
        }
    }
}
