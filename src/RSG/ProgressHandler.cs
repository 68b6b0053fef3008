#if (UNITY_4 || UNITY_5)
#define UNITY
#endif

using System;
#if !NET_4XXX
#endif

#if UNITY
using UnityEngine;
#endif

namespace RSG {
    /// <summary>
    /// A struct to store the details of a promise progress handler.
    /// </summary>
    public struct ProgressHandler
    {
        public Action<float> callback;
        public IRejectable rejectable;
    }
}
