/*
 * Routes named events to listeners, which are held as plain Delegate values in one static
 * dictionary keyed by name. Each Dispatch overload calls only the listeners that convert to its
 * own Action type and silently skips the rest, so argument types must match. For example, a
 * listener added as Action<int> for "x" is not called by Dispatch("x"), nor by Dispatch("x", 1L),
 * which infers long.
 */
using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Game events by name: listeners are added for an event name and called, in the order they
    /// were added, when the event is dispatched with arguments of the same types.
    /// </summary>
    public static partial class GameEventDispatcher
    {
        /// <summary>
        /// A name's list is created on its first add and kept even when emptied; a delegate added
        /// twice is stored twice and is called twice per dispatch.
        /// </summary>
        private static readonly Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

        public static void AddListener(string eventName, Action listener) => Add(eventName, listener);
        public static void AddListener<T>(string eventName, Action<T> listener) => Add(eventName, listener);
        public static void AddListener<T1, T2>(string eventName, Action<T1, T2> listener) => Add(eventName, listener);
        public static void AddListener<T1, T2, T3>(string eventName, Action<T1, T2, T3> listener) => Add(eventName, listener);

        public static void RemoveListener(string eventName, Action listener) => Remove(eventName, listener);
        public static void RemoveListener<T>(string eventName, Action<T> listener) => Remove(eventName, listener);
        public static void RemoveListener<T1, T2>(string eventName, Action<T1, T2> listener) => Remove(eventName, listener);
        public static void RemoveListener<T1, T2, T3>(string eventName, Action<T1, T2, T3> listener) => Remove(eventName, listener);

        public static void Dispatch(string eventName)
        {
            foreach (var listener in Snapshot(eventName))
            {
                (listener as Action)?.Invoke();
            }
        }

        public static void Dispatch<T>(string eventName, T arg)
        {
            foreach (var listener in Snapshot(eventName))
            {
                (listener as Action<T>)?.Invoke(arg);
            }
        }

        public static void Dispatch<T1, T2>(string eventName, T1 arg1, T2 arg2)
        {
            foreach (var listener in Snapshot(eventName))
            {
                (listener as Action<T1, T2>)?.Invoke(arg1, arg2);
            }
        }

        public static void Dispatch<T1, T2, T3>(string eventName, T1 arg1, T2 arg2, T3 arg3)
        {
            foreach (var listener in Snapshot(eventName))
            {
                (listener as Action<T1, T2, T3>)?.Invoke(arg1, arg2, arg3);
            }
        }

        private static void Add(string eventName, Delegate listener)
        {
            // Null names or listeners are dropped without error. Remove and Snapshot likewise
            // treat a null name as an event with no listeners, since a null dictionary key would
            // throw.
            if (eventName == null || listener == null)
            {
                return;
            }
            if (!_listeners.TryGetValue(eventName, out var list))
            {
                list = new List<Delegate>();
                _listeners[eventName] = list;
            }
            list.Add(listener);
        }

        private static void Remove(string eventName, Delegate listener)
        {
            if (eventName != null && _listeners.TryGetValue(eventName, out var list))
            {
                // Removes only the first equal entry, and delegates are equal only for the same
                // method and target. Removal therefore needs the same method group or a stored
                // delegate, and a listener added twice needs two removals.
                list.Remove(listener);
            }
        }

        /// <summary>
        /// A copy of the event's listeners, so a listener may remove itself while being called.
        /// </summary>
        private static List<Delegate> Snapshot(string eventName)
        {
            // A listener added during a dispatch waits for the next dispatch, and one removed
            // during it is still called if it was already in the copy.
            return eventName != null && _listeners.TryGetValue(eventName, out var list) ? new List<Delegate>(list) : new List<Delegate>();
        }
    }
}
