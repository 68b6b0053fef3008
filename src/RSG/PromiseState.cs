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
    /// Represents the state of a promise.
    /// </summary>
    public enum PromiseState
    {
        /// <summary>
        /// The promise is pending.
        /// </summary>
        Pending,

        /// <summary>
        /// The promise has been rejected.
        /// </summary>
        Rejected,

        /// <summary>
        /// The promise has been resolved.
        /// </summary>
        Resolved
    }
}
