using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named messages between the input objects: a subscriber registers a handler under a topic
/// and gets a handle that removes it again.
/// </summary>
public class MessageBroker
{
    private static MessageBroker _instance;

    public static MessageBroker Instance => _instance ??= new MessageBroker();

    private readonly Dictionary<string, List<Action<Component, Opsive.Shared.Input.PlayerInput>>> _handlers =
        new Dictionary<string, List<Action<Component, Opsive.Shared.Input.PlayerInput>>>();

    /// <summary>
    /// Registers <paramref name="handler"/> for <paramref name="topic"/>; it receives the player
    /// object and the input announced. Disposing the handle removes it.
    /// </summary>
    public IDisposable Subscibe(string topic, Action<Component, Opsive.Shared.Input.PlayerInput> handler)
    {
        if (!_handlers.TryGetValue(topic, out var list))
        {
            list = new List<Action<Component, Opsive.Shared.Input.PlayerInput>>();
            _handlers[topic] = list;
        }
        list.Add(handler);
        return new Subscription(() => list.Remove(handler));
    }

    /// <summary>
    /// Runs its undo step once, on the first Dispose.
    /// </summary>
    private sealed class Subscription : IDisposable
    {
        private Action _undo;

        public Subscription(Action undo)
        {
            _undo = undo;
        }

        public void Dispose()
        {
            _undo?.Invoke();
            _undo = null;
        }
    }
}
