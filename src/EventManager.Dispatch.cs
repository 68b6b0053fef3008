using System;
using System.Collections.Generic;

/// <summary>
/// EventManager's events by id: listeners of an id hear every value dispatched under it.
/// </summary>
public static partial class EventManager
{
    private static readonly Dictionary<string, List<Action<object>>> idListeners = new Dictionary<string, List<Action<object>>>();

    public static void AddListener(string eventId, Action<object> listener)
    {
        if (!idListeners.TryGetValue(eventId, out List<Action<object>> list))
            idListeners[eventId] = list = new List<Action<object>>();
        if (!list.Contains(listener))
            list.Add(listener);
    }

    public static void RemoveListener(string eventId, Action<object> listener)
    {
        if (idListeners.TryGetValue(eventId, out List<Action<object>> list))
            list.Remove(listener);
    }

    /// <summary>
    /// Hands the value to every listener of the id.
    /// </summary>
    public static void Dispatch(string eventId, object value)
    {
        if (!idListeners.TryGetValue(eventId, out List<Action<object>> list))
            return;

        foreach (Action<object> listener in list.ToArray())
            listener(value);
    }
}
