using System;

namespace SYSALIN.Network
{
    /// <summary>
    /// Subscribing to a GameSignal through an AutoUnsubscribeCollection: the listener is removed
    /// when the collection is cleared.
    /// </summary>
    public static class AutoUnsubscribeCollectionSignals
    {
        public static void Subscribe<T1, T2, T3>(this AutoUnsubscribeCollection listeners, GameSignal<T1, T2, T3> signal, Action<T1, T2, T3> handler)
        {
            if (signal == null)
                return;
            listeners.Add(signal.AddListener(handler));
        }
    }
}
