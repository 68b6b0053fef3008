using System;
using SYSALIN.Network;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Subscribing to a hub event through an AutoUnsubscribeCollection, so the handler is removed
    /// with the collection's other subscriptions.
    /// </summary>
    public static class AutoUnsubscribeCollectionHubEvents
    {
        public static void Add<T>(this AutoUnsubscribeCollection collection, HubEvent<T> hubEvent, Action<T> handler)
        {
            collection.Add(hubEvent.Subscribe(handler));
        }
    }
}
