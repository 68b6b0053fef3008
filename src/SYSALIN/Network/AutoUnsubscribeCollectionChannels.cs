using System;
using System.Reflection;
using UnityEngine;

namespace SYSALIN.Network
{
    /// <summary>
    /// The AutoUnsubscribeCollection calls that take the event buses' channels: each subscribes
    /// through the channel, which hands the collection the step that unsubscribes again.
    /// </summary>
    public static class AutoUnsubscribeCollectionChannels
    {
        /// <summary>
        /// Subscribes the handler to the channel; it is unsubscribed with the rest of the collection.
        /// </summary>
        public static void Add(this AutoUnsubscribeCollection listeners, Channel channel, Action handler) => channel?.Subscribe(handler, listeners);

        public static void Add<T>(this AutoUnsubscribeCollection listeners, Channel<T> channel, Action<T> handler) => channel?.Subscribe(handler, listeners);

        public static void Add<T, TU>(this AutoUnsubscribeCollection listeners, Channel<T, TU> channel, Action<T, TU> handler) => channel?.Subscribe(handler, listeners);

        /// <summary>
        /// Subscribes the handler to the hub event; the subscription is disposed with the rest of
        /// the collection.
        /// </summary>
        public static void Add(this AutoUnsubscribeCollection listeners, HubEvent hubEvent, Action handler) => listeners.Add(hubEvent?.Subscribe(handler));

        public static void Add<T>(this AutoUnsubscribeCollection listeners, HubEvent<T> hubEvent, Action<T> handler) => listeners.Add(hubEvent?.Subscribe(handler));

        public static void Add<T1, T2>(this AutoUnsubscribeCollection listeners, HubEvent<T1, T2> hubEvent, Action<T1, T2> handler) => listeners.Add(hubEvent?.Subscribe(handler));

        public static void Add<T1, T2, T3>(this AutoUnsubscribeCollection listeners, HubEvent<T1, T2, T3> hubEvent, Action<T1, T2, T3> handler) => listeners.Add(hubEvent?.Subscribe(handler));

        public static void Register(this AutoUnsubscribeCollection listeners, Channel channel, Action handler) => listeners.Add(channel, handler);

        public static void Register<T>(this AutoUnsubscribeCollection listeners, Channel<T> channel, Action<T> handler) => listeners.Add(channel, handler);

        public static void Register<T, TU>(this AutoUnsubscribeCollection listeners, Channel<T, TU> channel, Action<T, TU> handler) => listeners.Add(channel, handler);

        public static void Subscribe(this AutoUnsubscribeCollection listeners, Channel channel, Action handler)
        {
            channel?.Subscribe(handler, listeners);
        }

        public static void Subscribe<T>(this AutoUnsubscribeCollection listeners, Channel<T> channel, Action<T> handler)
        {
            channel?.Subscribe(handler, listeners);
        }

        public static void Subscribe<T, TU>(this AutoUnsubscribeCollection listeners, Channel<T, TU> channel, Action<T, TU> handler)
        {
            channel?.Subscribe(handler, listeners);
        }

        public static void Subscribe<T, TU, TV>(this AutoUnsubscribeCollection listeners, Channel<T, TU, TV> channel, Action<T, TU, TV> handler)
        {
            channel?.Subscribe(handler, listeners);
        }

        /// <summary>
        /// Reads the channel when subscribing, so a source that is not there yet (a singleton not
        /// yet created) is skipped instead of throwing.
        /// </summary>
        public static void Subscribe(this AutoUnsubscribeCollection listeners, Func<Channel> channel, Action handler) => listeners.Subscribe(AutoUnsubscribeCollection.SafeGet(channel), handler);

        public static void Subscribe<T>(this AutoUnsubscribeCollection listeners, Func<Channel<T>> channel, Action<T> handler) => listeners.Subscribe(AutoUnsubscribeCollection.SafeGet(channel), handler);

        public static void Subscribe<T, TU>(this AutoUnsubscribeCollection listeners, Func<Channel<T, TU>> channel, Action<T, TU> handler) => listeners.Subscribe(AutoUnsubscribeCollection.SafeGet(channel), handler);

        public static void Subscribe<T, TU, TV>(this AutoUnsubscribeCollection listeners, Func<Channel<T, TU, TV>> channel, Action<T, TU, TV> handler) => listeners.Subscribe(AutoUnsubscribeCollection.SafeGet(channel), handler);

        /// <summary>
        /// Subscribes to the bus channel named by the last part of eventName ("SfxBus.SystemMessage"
        /// finds the channel SystemMessage or OnSystemMessage).
        /// </summary>
        public static void Subscribe(this AutoUnsubscribeCollection listeners, AbstractBus bus, string eventName, Action handler) => SubscribeByName(listeners, bus, eventName, handler);

        public static void Subscribe<T>(this AutoUnsubscribeCollection listeners, AbstractBus bus, string eventName, Action<T> handler) => SubscribeByName(listeners, bus, eventName, handler);

        public static void Subscribe<T, TU>(this AutoUnsubscribeCollection listeners, AbstractBus bus, string eventName, Action<T, TU> handler) => SubscribeByName(listeners, bus, eventName, handler);

        public static void Subscribe<T, TU, TV>(this AutoUnsubscribeCollection listeners, AbstractBus bus, string eventName, Action<T, TU, TV> handler) => SubscribeByName(listeners, bus, eventName, handler);

        /// <summary>
        /// Subscribes to the named channel of the current game's model bus.
        /// </summary>
        public static void Subscribe<T>(this AutoUnsubscribeCollection listeners, string eventName, Action<T> handler) => SubscribeByName(listeners, SYSALIN.Game.ClientGame.Current?.ModelEventBus, eventName, handler);

        private static void SubscribeByName(AutoUnsubscribeCollection listeners, AbstractBus bus, string eventName, Delegate handler)
        {
            if (bus == null || string.IsNullOrEmpty(eventName) || handler == null)
                return;
            var name = eventName.Substring(eventName.LastIndexOf('.') + 1);
            var field = bus.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance)
                ?? bus.GetType().GetField("On" + name, BindingFlags.Public | BindingFlags.Instance);
            var channel = field?.GetValue(bus);
            var subscribe = channel?.GetType().GetMethod("Subscribe", new[] { handler.GetType(), typeof(AutoUnsubscribeCollection) });
            if (subscribe == null)
            {
                Debug.LogWarning($"{listeners}: {bus.GetType().Name} has no channel {eventName} taking {handler.GetType().Name}");
                return;
            }
            subscribe.Invoke(channel, new object[] { handler, listeners });
        }
    }
}
