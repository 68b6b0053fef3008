using System;
using EventHandler = Opsive.Shared.Events.EventHandler;

namespace SYSALIN.Network
{
    public partial class AutoUnsubscribeCollection
    {
        /// <summary>
        /// Adds a subscription handle under a key, so Remove(key) can end it before the rest.
        /// </summary>
        public void Add(IDisposable subscription, object owner, string key)
        {
            if (subscription == null)
                return;
            AddTagged(key ?? owner?.GetType().Name ?? string.Empty, subscription.Dispose);
        }

        /// <summary>
        /// Calls handler with the owner and the event whenever a TEvent is sent on the owner
        /// (through the event handler, under the event type's name); kept under the owner type's
        /// name.
        /// </summary>
        public void Add<TOwner, TEvent>(TOwner owner, Action<TOwner, TEvent> handler) where TOwner : class
        {
            if (owner == null || handler == null)
                return;
            string eventName = typeof(TEvent).Name;
            Action<TEvent> relay = e => handler(owner, e);
            EventHandler.RegisterEvent(owner, eventName, relay);
            AddTagged(typeof(TOwner).Name, () => EventHandler.UnregisterEvent(owner, eventName, relay));
        }

        /// <summary>
        /// Calls handler with the player whenever the player's property under key changes; kept
        /// under the name "Player".
        /// </summary>
        public void Add(SYSALIN.Game.Player.Player owner, string key, Action<SYSALIN.Game.Player.Player> handler)
        {
            if (owner == null || handler == null)
                return;
            IDisposable subscription = owner.ListenForLocal<object>(key, _ => handler(owner));
            AddTagged(nameof(SYSALIN.Game.Player.Player), subscription.Dispose);
        }

        /// <summary>
        /// Ends every subscription kept under the key.
        /// </summary>
        public void Remove(string key) => UnregisterTag(key);
    }
}
