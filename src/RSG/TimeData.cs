#if (UNITY_4 || UNITY_5)
#define UNITY
#endif

#if !NET_4XXX
#endif

#if UNITY
using UnityEngine;
#endif

namespace RSG {
    /// <summary>
    /// A struct to track the time data of a promise.
    /// </summary>
    public struct TimeData
    {
        /// <summary>
        /// The elapsed time.
        /// </summary>
        public float elapsedTime;

        /// <summary>
        /// The time that elapsed since the last update.
        /// </summary>
        public float deltaTime;

        /// <summary>
        /// The number of updates that have elapsed since creating the timer.
        /// </summary>
        public int elapsedUpdates;
    }
}
