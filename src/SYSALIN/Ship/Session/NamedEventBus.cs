using System;
using System.Collections.Generic;

namespace SYSALIN.Ship
{
    /// <summary>
    /// An event bus whose channels are named ("SfxBus.OnSilentModeChanged"): producers publish on
    /// a name, and listeners subscribe to it with an owner they can leave by.
    /// </summary>
    public class NamedEventBus
    {
        private readonly Dictionary<string, List<(object Owner, Delegate Handler)>> _channels = new Dictionary<string, List<(object, Delegate)>>();

        /// <summary>
        /// Listens on <paramref name="eventName"/> for values of <typeparamref name="T"/>.
        /// </summary>
        public void SubscribeProducer<T>(string eventName, object owner, Action<T> handler)
        {
            Add(eventName, owner, handler);
        }

        /// <summary>
        /// Listens on <paramref name="eventName"/> for plain notices.
        /// </summary>
        public void Subscribe(string eventName, object owner, Action handler)
        {
            Add(eventName, owner, handler);
        }

        /// <summary>
        /// Listens on <paramref name="eventName"/> with a handler of any shape; it hears what is
        /// published with the matching arguments.
        /// </summary>
        public void SubscribeDelegate(string eventName, object owner, Delegate handler)
        {
            Add(eventName, owner, handler);
        }

        public void UnsubscribeDelegate(string eventName, object owner, Delegate handler)
        {
            Remove(eventName, owner, handler);
        }

        public void Unsubscribe(string eventName, object owner, Action<SilentModeState> handler)
        {
            Remove(eventName, owner, handler);
        }

        public void Unsubscribe(string eventName, object owner, Action handler)
        {
            Remove(eventName, owner, handler);
        }

        /// <summary>
        /// Tells every listener on <paramref name="eventName"/> that takes a
        /// <typeparamref name="T"/>.
        /// </summary>
        public void Publish<T>(string eventName, T value)
        {
            if (!_channels.TryGetValue(eventName, out var listeners)) return;
            foreach (var (_, handler) in listeners.ToArray())
            {
                (handler as Action<T>)?.Invoke(value);
            }
        }

        /// <summary>
        /// Tells every listener on <paramref name="eventName"/> that takes these two values.
        /// </summary>
        public void Publish<T1, T2>(string eventName, T1 first, T2 second)
        {
            if (!_channels.TryGetValue(eventName, out var listeners)) return;
            foreach (var (_, handler) in listeners.ToArray())
            {
                (handler as Action<T1, T2>)?.Invoke(first, second);
            }
        }

        /// <summary>
        /// Tells every plain listener on <paramref name="eventName"/>.
        /// </summary>
        public void Publish(string eventName)
        {
            if (!_channels.TryGetValue(eventName, out var listeners)) return;
            foreach (var (_, handler) in listeners.ToArray())
            {
                (handler as Action)?.Invoke();
            }
        }

        private void Add(string eventName, object owner, Delegate handler)
        {
            if (eventName == null || handler == null) return;
            if (!_channels.TryGetValue(eventName, out var listeners))
            {
                listeners = new List<(object, Delegate)>();
                _channels[eventName] = listeners;
            }
            listeners.Add((owner, handler));
        }

        private void Remove(string eventName, object owner, Delegate handler)
        {
            if (eventName == null || !_channels.TryGetValue(eventName, out var listeners)) return;
            listeners.RemoveAll(entry => ReferenceEquals(entry.Owner, owner) && Equals(entry.Handler, handler));
        }
    }
}
