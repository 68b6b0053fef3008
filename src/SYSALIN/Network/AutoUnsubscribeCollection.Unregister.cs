using System;

namespace SYSALIN.Network
{
    /// <summary>
    /// Taking a named-event handler off again before the collection is unsubscribed.
    /// </summary>
    public partial class AutoUnsubscribeCollection
    {
        /// <summary>
        /// Unregisters the handler from the named global event (Opsive's event bus).
        /// </summary>
        public void Unregister<T>(string eventName, Action<T> handler)
        {
            Opsive.Shared.Events.EventHandler.UnregisterEvent(eventName, handler);
        }
    }
}
