using System;
using System.Collections.Generic;

namespace SYSALIN
{
    /// <summary>
    /// Messages by event name: handlers subscribe to a name with the argument types they expect,
    /// and a publish under that name reaches the handlers of the same argument types.
    /// </summary>
    public partial class MessageHub
    {
        private static MessageHub _globalInstance;

        private readonly Dictionary<string, List<Delegate>> _handlers = new Dictionary<string, List<Delegate>>();

        public static MessageHub GlobalInstance => _globalInstance ??= new MessageHub();

        public static MessageHub Instance => GlobalInstance;

        public IDisposable Subscribe(string eventName, Action handler) => Add(eventName, handler);

        public IDisposable Subscribe<T>(string eventName, Action<T> handler) => Add(eventName, handler);

        public IDisposable Subscribe<T1, T2>(string eventName, Action<T1, T2> handler) => Add(eventName, handler);

        public void Publish<T>(T value, string eventName)
        {
            foreach (var handler in Handlers(eventName))
                (handler as Action<T>)?.Invoke(value);
        }

        public void Publish<T1, T2>(T1 first, T2 second, string eventName)
        {
            foreach (var handler in Handlers(eventName))
                (handler as Action<T1, T2>)?.Invoke(first, second);
        }

        private IDisposable Add(string eventName, Delegate handler)
        {
            if (!_handlers.TryGetValue(eventName, out var list))
                _handlers[eventName] = list = new List<Delegate>();
            list.Add(handler);
            return new HubSubscription(() => list.Remove(handler));
        }

        /// <summary>
        /// A copy, so a handler may subscribe or unsubscribe while the message is delivered.
        /// </summary>
        private Delegate[] Handlers(string eventName)
        {
            return _handlers.TryGetValue(eventName, out var list) ? list.ToArray() : Array.Empty<Delegate>();
        }
    }
}
