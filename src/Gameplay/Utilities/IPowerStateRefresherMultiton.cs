using System;
using System.Collections.Generic;

namespace Gameplay.Utilities
{
    /// <summary>
    /// The one list of listeners that want to hear every power state refresh, whichever power
    /// system it comes from: InitInjectF adds a listener, RemoveInjectF takes it off, Refresh
    /// calls them all.
    /// </summary>
    public static class IPowerStateRefresherMultiton
    {
        private static readonly List<Action> _listeners = new List<Action>();

        public static void InitInjectF(Action onRefresh)
        {
            if (!_listeners.Contains(onRefresh))
            {
                _listeners.Add(onRefresh);
            }
        }

        public static void RemoveInjectF(Action onRefresh)
        {
            _listeners.Remove(onRefresh);
        }

        public static void Refresh()
        {
            foreach (var listener in _listeners.ToArray())
            {
                listener();
            }
        }
    }
}
