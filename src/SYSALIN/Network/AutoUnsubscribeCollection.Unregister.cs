using System;
using System.Collections.Generic;

namespace SYSALIN.Network
{
    /// <summary>
    /// Taking named-event handlers off again before the collection is unsubscribed: one handler,
    /// or every handler registered under an event name (its tag).
    /// </summary>
    public partial class AutoUnsubscribeCollection
    {
        private readonly Dictionary<string, List<Action>> _taggedUnsubscribes = new Dictionary<string, List<Action>>();

        /// <summary>
        /// Adds the unsubscribe action, kept under the event name as well.
        /// </summary>
        private void AddTagged(string eventName, Action unsubscribe)
        {
            autoUnsubscribe.Add(unsubscribe);
            if (!_taggedUnsubscribes.TryGetValue(eventName, out var list))
            {
                list = new List<Action>();
                _taggedUnsubscribes[eventName] = list;
            }
            list.Add(unsubscribe);
        }

        /// <summary>
        /// Unregisters the handler from the named global event (Opsive's event bus).
        /// </summary>
        public void Unregister<T>(string eventName, Action<T> handler)
        {
            Opsive.Shared.Events.EventHandler.UnregisterEvent(eventName, handler);
        }

        /// <summary>
        /// Unregisters every handler this collection registered under the event name.
        /// </summary>
        public void UnregisterTag(string eventName)
        {
            if (eventName == null || !_taggedUnsubscribes.TryGetValue(eventName, out var list))
                return;

            _taggedUnsubscribes.Remove(eventName);
            foreach (var unsubscribe in list)
            {
                autoUnsubscribe.Remove(unsubscribe);
                unsubscribe();
            }
        }
    }
}
