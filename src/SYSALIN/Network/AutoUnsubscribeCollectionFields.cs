using System;

namespace SYSALIN.Network
{
    /// <summary>
    /// Subscribing to a delegate field (a public Action kept on another object) through an
    /// AutoUnsubscribeCollection.
    /// </summary>
    public static class AutoUnsubscribeCollectionFields
    {
        /// <summary>
        /// Adds the handler to the field. A field can't be reached again once this returns, so the
        /// handler is added through a relay that the collection switches off: after UnsubscribeAll
        /// the handler is no longer called.
        /// </summary>
        public static void SubscribeTo<T>(this AutoUnsubscribeCollection listeners, ref Action<T> field, Action<T> handler)
        {
            if (handler == null)
            {
                return;
            }
            var subscribed = true;
            field += value =>
            {
                if (subscribed)
                {
                    handler(value);
                }
            };
            listeners.Add(() => subscribed = false);
        }
    }
}
