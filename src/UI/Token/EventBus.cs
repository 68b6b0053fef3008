using System;

/// <summary>
/// A message channel per message type: Publish hands the message to every handler subscribed
/// for that type, in the order they subscribed.
/// </summary>
public static class EventBus<T>
{
    public static event Action<T> _handlers;

    public static void Subscribe(Action<T> handler)
    {
        _handlers += handler;
    }

    public static void Unsubscribe(Action<T> handler)
    {
        _handlers -= handler;
    }

    public static void UnsubscribeAll()
    {
        _handlers = null;
    }

    public static void Publish(T message)
    {
        _handlers?.Invoke(message);
    }
}
