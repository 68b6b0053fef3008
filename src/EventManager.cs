/*
 * A static event bus keyed by the exact event type: Subscribe stores an Action<T> under typeof(T),
 * and Invoke calls every action stored under that same type, so raising an event as a derived type
 * does not reach listeners of its base type.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Game events by their type: listeners of a type hear every event of that type raised.
/// </summary>
public static partial class EventManager
{
    private static readonly Dictionary<Type, List<Delegate>> listeners = new Dictionary<Type, List<Delegate>>();

    public static void Subscribe<T>(Action<T> listener)
    {
        if (!listeners.TryGetValue(typeof(T), out List<Delegate> list))
            listeners[typeof(T)] = list = new List<Delegate>();
        if (!list.Contains(listener))
            list.Add(listener);
    }

    public static void Unsubscribe<T>(Action<T> listener)
    {
        if (listeners.TryGetValue(typeof(T), out List<Delegate> list))
            list.Remove(listener);
    }

    public static void Invoke<T>(T gameEvent)
    {
        if (!listeners.TryGetValue(typeof(T), out List<Delegate> list))
            return;

        // Iterates a copy, so a listener may subscribe or unsubscribe during the call without
        // breaking the loop; such changes apply from the next Invoke.
        foreach (Delegate listener in list.ToArray())
            ((Action<T>)listener)(gameEvent);
    }
}
