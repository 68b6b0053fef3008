using System;
using System.Collections;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Timing coroutines for components.
    /// </summary>
    public static partial class TimeUtility
    {
        /// <summary>
        /// Waits <paramref name="seconds"/>, then calls <paramref name="callback"/>.
        /// </summary>
        public static IEnumerator CallAfterSeconds(float seconds, Action callback)
        {
            yield return new WaitForSeconds(seconds);
            callback();
        }
    }
}
