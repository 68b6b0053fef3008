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
    public class PredicateWait
    {
        public Func<TimeData, bool> predicate;
        public float timeStarted;
        public IPendingPromise pendingPromise;
        public TimeData timeData;
        public int frameStarted;
    }
}
