using System;
using System.Collections.Generic;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The solar system's message channels, one per message kind: what is published on a channel
    /// reaches its subscribers.
    /// </summary>
    public static class SolarSystemManager
    {
        /// <summary>
        /// A message channel.
        /// </summary>
        public class Channel
        {
            public event Action<object> Published;

            public readonly List<object> history = new List<object>();

            public void Publish(object message)
            {
                history.Add(message);
                Published?.Invoke(message);
            }

            public void Subscribe(Action<object> listener) => Published += listener;

            public void Unsubscribe(Action<object> listener) => Published -= listener;
        }

        public static readonly Dictionary<Type, Channel> channels = new Dictionary<Type, Channel>();

        public static Channel GetChannel<T>()
        {
            if (!channels.TryGetValue(typeof(T), out var channel))
            {
                channel = new Channel();
                channels[typeof(T)] = channel;
            }
            return channel;
        }
    }
}
