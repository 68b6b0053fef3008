using System;
using SYSALIN.Network;

namespace SYSALIN
{
    /// <summary>
    /// Events on a message hub named by their argument type: a publish of a T reaches the
    /// handlers of T with the sender.
    /// </summary>
    public static class MessageHubTypedEvents
    {
        public static void Publish<T>(this MessageHub hub, object sender, T args)
        {
            hub.Publish<object, T>(sender, args, typeof(T).FullName);
        }

        /// <summary>
        /// Runs the handler on the next T published, then drops it; the owner's collection drops
        /// it too if it is disposed first.
        /// </summary>
        public static void SubscribeOnce<T>(this MessageHub hub, object owner, AutoUnsubscribeCollection listeners, Action<object, T> handler)
        {
            IDisposable subscription = null;
            var fired = false;
            subscription = hub.Subscribe<object, T>(typeof(T).FullName, (sender, args) =>
            {
                if (fired)
                {
                    return;
                }
                fired = true;
                subscription?.Dispose();
                handler(sender, args);
            });
            listeners?.Add(subscription);
        }
    }
}
