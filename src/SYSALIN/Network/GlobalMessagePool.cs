using System;
using System.Collections.Generic;

namespace SYSALIN.Network
{
    /// <summary>
    /// Messages by their type: whoever publishes a message reaches every listener of its type.
    /// </summary>
    public static class GlobalMessagePool
    {
        private static readonly Dictionary<Type, List<Delegate>> s_Listeners = new Dictionary<Type, List<Delegate>>();

        /// <summary>
        /// Listens to messages of type <typeparamref name="T"/> until the subscription is dropped.
        /// </summary>
        public static MessageSubscription Listen<T>(Action<T> listener)
        {
            if (!s_Listeners.TryGetValue(typeof(T), out List<Delegate> listeners))
            {
                listeners = new List<Delegate>();
                s_Listeners[typeof(T)] = listeners;
            }

            listeners.Add(listener);
            return new MessageSubscription(() => listeners.Remove(listener));
        }

        public static void Publish<T>(T message)
        {
            if (!s_Listeners.TryGetValue(typeof(T), out List<Delegate> listeners))
            {
                return;
            }

            foreach (Delegate listener in listeners.ToArray())
            {
                ((Action<T>)listener)(message);
            }
        }
    }

    /// <summary>
    /// A listener of the message pool; <see cref="Unsubscribe"/> drops it.
    /// </summary>
    public class MessageSubscription
    {
        public readonly Action Unsubscribe;

        public MessageSubscription(Action unsubscribe)
        {
            Unsubscribe = unsubscribe;
        }
    }
}
