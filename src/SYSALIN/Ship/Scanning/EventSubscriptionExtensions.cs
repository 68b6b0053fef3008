using System;
using System.Reflection;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Network;
using SYSALIN.Space;

namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// Subscribing to an event by its name ("Type.EventName"), so the subscription ends with the
    /// collection: a channel of a <see cref="NamedEventBus"/>, or else a C# event of the source
    /// named by the last part of the path.
    /// </summary>
    public static class EventSubscriptionExtensions
    {
        public static AutoUnsubscribeCollection Subscribe(this AutoUnsubscribeCollection listeners, object source, string eventPath, Action handler)
        {
            return SubscribeByName(listeners, source, eventPath, handler);
        }

        public static AutoUnsubscribeCollection Subscribe(this AutoUnsubscribeCollection listeners, object source, string eventPath, Action<SilentModeState> handler)
        {
            return SubscribeByName(listeners, source, eventPath, handler);
        }

        public static AutoUnsubscribeCollection Subscribe(this AutoUnsubscribeCollection listeners, object source, string eventPath, Action<GameSessionSector, IOrbitObject> handler)
        {
            return SubscribeByName(listeners, source, eventPath, handler);
        }

        public static AutoUnsubscribeCollection Subscribe(this AutoUnsubscribeCollection listeners, object source, string eventPath, Action<OrbitObject, GameSessionSector> handler)
        {
            return SubscribeByName(listeners, source, eventPath, handler);
        }

        public static AutoUnsubscribeCollection Subscribe(this AutoUnsubscribeCollection listeners, object source, string eventPath, Action<short, short> handler)
        {
            return SubscribeByName(listeners, source, eventPath, handler);
        }

        /// <summary>
        /// Adds <paramref name="handler"/> to the named channel or event; nothing happens when the
        /// source has no event of that name and shape.
        /// </summary>
        private static AutoUnsubscribeCollection SubscribeByName(AutoUnsubscribeCollection listeners, object source, string eventPath, Delegate handler)
        {
            if (listeners == null || source == null || handler == null || string.IsNullOrEmpty(eventPath)) return listeners;
            if (source is NamedEventBus bus)
            {
                bus.SubscribeDelegate(eventPath, listeners, handler);
                listeners.Add(() => bus.UnsubscribeDelegate(eventPath, listeners, handler));
                return listeners;
            }
            var eventName = eventPath.Substring(eventPath.LastIndexOf('.') + 1);
            var eventInfo = source.GetType().GetEvent(eventName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (eventInfo == null || eventInfo.EventHandlerType != handler.GetType()) return listeners;
            eventInfo.AddEventHandler(source, handler);
            listeners.Add(() => eventInfo.RemoveEventHandler(source, handler));
            return listeners;
        }
    }
}
