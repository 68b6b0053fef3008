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
    /// A struct to store the details of a promise rejection handler.
    /// </summary>
    public struct RejectHandler
    {
        public Action<Exception> callback;
        public IRejectable rejectable;
    }
}
