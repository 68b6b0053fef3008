/*
 * A static publish-subscribe bus keyed by typeof(T): Publish<T> reaches only the handlers that
 * subscribed with exactly the same T.
 */
using System;
using System.Collections.Generic;

namespace Gameplay.Enhancements
{
    /// <summary>
    /// A minimal message bus: subscribers of a message type get every message of that type that
    /// is published.
    /// </summary>
    public static class BareMessenger
    {
        private static readonly Dictionary<Type, List<Delegate>> Subscribers = new Dictionary<Type, List<Delegate>>();

        public static void Subscribe<T>(Action<T> handler)
        {
            if (!Subscribers.TryGetValue(typeof(T), out var list))
            {
                Subscribers[typeof(T)] = list = new List<Delegate>();
            }

            // There is no duplicate check, so a handler subscribed twice runs twice per message,
            // and each Unsubscribe removes one copy.
            list.Add(handler);
        }

        public static void Unsubscribe<T>(Action<T> handler)
        {
            if (Subscribers.TryGetValue(typeof(T), out var list))
            {
                list.Remove(handler);
            }
        }

        public static void Publish<T>(T message)
        {
            if (!Subscribers.TryGetValue(typeof(T), out var list))
            {
                return;
            }

            // Runs a copy of the list, so handlers may subscribe or unsubscribe while a message is
            // being published; those changes take effect from the next Publish.
            foreach (var handler in list.ToArray())
            {
                ((Action<T>)handler)(message);
            }
        }
    }
}
