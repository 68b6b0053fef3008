using System;

/// <summary>
/// The events of one character on the global event bus (Opsive's), registered on the
/// character's object.
/// </summary>
public class PlayerEventHandler
{
    /// <summary>
    /// The object the events belong to; null for the global events.
    /// </summary>
    public readonly object Owner;

    public PlayerEventHandler(object owner)
    {
        Owner = owner;
    }

    public void RegisterEvent<T>(string eventName, Action<T> handler)
    {
        Opsive.Shared.Events.EventHandler.RegisterEvent(Owner, eventName, handler);
    }

    public void UnregisterEvent<T>(string eventName, Action<T> handler)
    {
        Opsive.Shared.Events.EventHandler.UnregisterEvent(Owner, eventName, handler);
    }
}
