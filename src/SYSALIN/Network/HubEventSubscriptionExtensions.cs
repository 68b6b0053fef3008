using System;

namespace SYSALIN.Network
{
    /// <summary>
    /// Subscribing to a hub event with the subscription kept in an AutoUnsubscribeCollection.
    /// </summary>
    public static class HubEventSubscriptionExtensions
    {
        public static void AddWithUnsub<T>(this HubEvent<T> hubEvent, AutoUnsubscribeCollection listeners, Action<T> handler)
        {
            listeners.Add(hubEvent.Subscribe(handler));
        }
    }
}
