using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// History of named timers: each stop is recorded with the time since startup, in seconds.
    /// </summary>
    public static class TimerHistory
    {
        public static readonly Dictionary<string, List<float>> Stops = new Dictionary<string, List<float>>();

        /// <summary>
        /// Records that the named timer stopped now; a null or empty name records nothing.
        /// </summary>
        public static void Stop(string timerName)
        {
            if (string.IsNullOrEmpty(timerName))
            {
                return;
            }

            if (!Stops.TryGetValue(timerName, out var times))
            {
                times = new List<float>();
                Stops[timerName] = times;
            }

            times.Add(Time.realtimeSinceStartup);
        }
    }
}
