using System;
using System.Collections.Generic;
using SYSALIN.Network;

namespace Gameplay.Chat
{
    /// <summary>
    /// Handlers kept per key: On adds one (and hands its removal to the listener collection),
    /// Invoke runs those of a key. The keyed events of the chat's event APIs are made of these.
    /// </summary>
    public class KeyedEvent<TDelegate> where TDelegate : Delegate
    {
        public readonly Dictionary<string, List<TDelegate>> Handlers = new Dictionary<string, List<TDelegate>>();

        /// <summary>
        /// Adds the handler under the key; the listener collection removes it again when it
        /// unsubscribes.
        /// </summary>
        public void On(string key, TDelegate handler, AutoUnsubscribeCollection listeners)
        {
            if (handler == null)
            {
                return;
            }

            if (!Handlers.TryGetValue(key, out List<TDelegate> handlers))
            {
                handlers = new List<TDelegate>();
                Handlers[key] = handlers;
            }

            handlers.Add(handler);
            listeners?.autoUnsubscribe.Add(() => Off(key, handler));
        }

        /// <summary>
        /// The same as On, in the form the input API uses.
        /// </summary>
        public void _On(string key, TDelegate handler, AutoUnsubscribeCollection listeners)
        {
            On(key, handler, listeners);
        }

        public void Off(string key, TDelegate handler)
        {
            if (Handlers.TryGetValue(key, out List<TDelegate> handlers))
            {
                handlers.Remove(handler);
            }
        }

        /// <summary>
        /// The handlers of the key, copied so a handler may unsubscribe while they run.
        /// </summary>
        public List<TDelegate> Get(string key)
        {
            return Handlers.TryGetValue(key, out List<TDelegate> handlers) ? new List<TDelegate>(handlers) : new List<TDelegate>();
        }
    }

    /// <summary>
    /// A keyed event without arguments.
    /// </summary>
    public class KeyedEvent : KeyedEvent<Action>
    {
        public void Invoke(string key)
        {
            foreach (Action handler in Get(key))
            {
                handler();
            }
        }
    }

    /// <summary>
    /// A keyed event with one argument.
    /// </summary>
    public class KeyedEventOf<T> : KeyedEvent<Action<T>>
    {
        public void Invoke(string key, T value)
        {
            foreach (Action<T> handler in Get(key))
            {
                handler(value);
            }
        }
    }

    /// <summary>
    /// A keyed event with two arguments.
    /// </summary>
    public class KeyedEventOf<T1, T2> : KeyedEvent<Action<T1, T2>>
    {
        public void Invoke(string key, T1 first, T2 second)
        {
            foreach (Action<T1, T2> handler in Get(key))
            {
                handler(first, second);
            }
        }
    }
}
