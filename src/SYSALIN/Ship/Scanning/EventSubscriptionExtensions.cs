using System;
using System.Reflection;
using SYSALIN.Network;

namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// Subscribing to an object's event by its name ("Type.EventName"), so the subscription ends
    /// with the collection.
    /// </summary>
    public static class EventSubscriptionExtensions
    {
        /// <summary>
        /// Adds <paramref name="handler"/> to the channel <paramref name="eventPath"/> of a
        /// <see cref="NamedEventBus"/>, or else to the event named by the last part of the path
        /// on <paramref name="source"/>; nothing happens when the source has no such event.
        /// </summary>
        public static AutoUnsubscribeCollection Subscribe(this AutoUnsubscribeCollection listeners, object source, string eventPath, Action handler)
        {
            if (listeners == null || source == null || handler == null || string.IsNullOrEmpty(eventPath)) return listeners;
            if (source is NamedEventBus bus)
            {
                bus.Subscribe(eventPath, listeners, handler);
                listeners.Add(() => bus.Unsubscribe(eventPath, listeners, handler));
                return listeners;
            }
            var eventName = eventPath.Substring(eventPath.LastIndexOf('.') + 1);
            var eventInfo = source.GetType().GetEvent(eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (eventInfo == null || eventInfo.EventHandlerType != typeof(Action)) return listeners;
            eventInfo.AddEventHandler(source, handler);
            listeners.Add(() => eventInfo.RemoveEventHandler(source, handler));
            return listeners;
        }
    }
}
