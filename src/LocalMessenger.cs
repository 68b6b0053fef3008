using System;
using System.Collections.Generic;

/// <summary>
/// Messages sent on this machine between parts of the game, by name, on a few channels.
/// </summary>
public static class LocalMessenger
{
    /// <summary>
    /// One channel of named messages: handlers subscribe to a name and hear every message sent
    /// under it until their subscription is disposed.
    /// </summary>
    public class Channel
    {
        private readonly Dictionary<string, List<Delegate>> _handlers = new Dictionary<string, List<Delegate>>();

        public IDisposable Subscribe(string message, Action handler) => Add(message, handler);

        public IDisposable Subscribe<T>(string message, Action<T> handler) => Add(message, handler);

        public IDisposable Subscribe<T1, T2>(string message, Action<T1, T2> handler) => Add(message, handler);

        public void Send(string message)
        {
            foreach (var handler in Handlers(message))
            {
                (handler as Action)?.Invoke();
            }
        }

        public void Send<T>(string message, T value)
        {
            foreach (var handler in Handlers(message))
            {
                (handler as Action<T>)?.Invoke(value);
            }
        }

        public void Send<T1, T2>(string message, T1 first, T2 second)
        {
            foreach (var handler in Handlers(message))
            {
                (handler as Action<T1, T2>)?.Invoke(first, second);
            }
        }

        private Delegate[] Handlers(string message)
        {
            return _handlers.TryGetValue(message, out var list) ? list.ToArray() : Array.Empty<Delegate>();
        }

        private IDisposable Add(string message, Delegate handler)
        {
            if (!_handlers.TryGetValue(message, out var list))
            {
                list = new List<Delegate>();
                _handlers[message] = list;
            }

            list.Add(handler);
            return new Subscription(() => list.Remove(handler));
        }
    }

    private sealed class Subscription : IDisposable
    {
        private Action _unsubscribe;

        public Subscription(Action unsubscribe)
        {
            _unsubscribe = unsubscribe;
        }

        public void Dispose()
        {
            _unsubscribe?.Invoke();
            _unsubscribe = null;
        }
    }

    /// <summary>
    /// What the ship's speakers say.
    /// </summary>
    public static readonly Channel SpeakerChannel = new Channel();
}
