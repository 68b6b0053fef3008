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
        /// Adds <paramref name="handler"/> to the event named by the last part of
        /// <paramref name="eventPath"/> on <paramref name="source"/>; nothing happens when the
        /// source has no such event.
        /// </summary>
        public static AutoUnsubscribeCollection Subscribe(this AutoUnsubscribeCollection listeners, object source, string eventPath, Action handler)
        {
            if (listeners == null || source == null || handler == null || string.IsNullOrEmpty(eventPath)) return listeners;
            var eventName = eventPath.Substring(eventPath.LastIndexOf('.') + 1);
            var eventInfo = source.GetType().GetEvent(eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (eventInfo == null || eventInfo.EventHandlerType != typeof(Action)) return listeners;
            eventInfo.AddEventHandler(source, handler);
            listeners.Add(() => eventInfo.RemoveEventHandler(source, handler));
            return listeners;
        }
    }
}
