// Stand-in for the Opsive shared event system (Opsive.Shared.Events): registers handlers per object and globally, and dispatches them.
namespace Opsive.Shared.Events
{
    using System;
    using System.Collections.Generic;
    using Opsive.Shared.Utility;

    /// <summary>
    /// Events by name, either global or on an object (a GameObject, component or any key). Executing an event
    /// calls every handler registered under that name whose argument types match, in registration order.
    /// </summary>
    public static class EventHandler
    {
        private static readonly Dictionary<string, List<Delegate>> s_GlobalEvents = new Dictionary<string, List<Delegate>>();
        private static readonly Dictionary<object, Dictionary<string, List<Delegate>>> s_ObjectEvents = new Dictionary<object, Dictionary<string, List<Delegate>>>();

        private static Dictionary<string, List<Delegate>> Table(object obj, bool create)
        {
            if (obj == null)
            {
                return s_GlobalEvents;
            }
            if (!s_ObjectEvents.TryGetValue(obj, out var table) && create)
            {
                table = new Dictionary<string, List<Delegate>>();
                s_ObjectEvents.Add(obj, table);
            }
            return table;
        }

        private static void Add(object obj, string eventName, Delegate handler)
        {
            if (handler == null || eventName == null)
            {
                return;
            }
            var table = Table(obj, true);
            if (!table.TryGetValue(eventName, out var list))
            {
                list = new List<Delegate>();
                table.Add(eventName, list);
            }
            list.Add(handler);
        }

        private static void Remove(object obj, string eventName, Delegate handler)
        {
            if (handler == null || eventName == null)
            {
                return;
            }
            var table = Table(obj, false);
            if (table == null || !table.TryGetValue(eventName, out var list))
            {
                return;
            }
            var index = list.LastIndexOf(handler);
            if (index < 0)
            {
                index = list.FindLastIndex(d => d.Equals(handler));
            }
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
            if (list.Count == 0)
            {
                table.Remove(eventName);
                if (obj != null && table.Count == 0)
                {
                    s_ObjectEvents.Remove(obj);
                }
            }
        }

        /// <summary>
        /// A copy of the handlers, so a handler may register or unregister while the event runs.
        /// </summary>
        private static Delegate[] Handlers(object obj, string eventName)
        {
            var table = Table(obj, false);
            if (eventName == null || table == null || !table.TryGetValue(eventName, out var list))
            {
                return Array.Empty<Delegate>();
            }
            return list.ToArray();
        }

        /// <summary>
        /// The handlers registered under the name on the object (global when the object is null).
        /// </summary>
        public static ResizableArray<Delegate> RegisteredEvents(object obj, string eventName)
        {
            var result = new ResizableArray<Delegate>();
            foreach (var handler in Handlers(obj, eventName))
            {
                result.Add(handler);
            }
            return result;
        }

        /// <summary>
        /// Registers a global callback with two arguments.
        /// </summary>
        public static void RegisterCallback<T1, T2>(string eventName, Action<T1, T2> handler) { Add(null, eventName, handler); }

        /// <summary>
        /// Removes a global callback with two arguments.
        /// </summary>
        public static void UnregisterCallback<T1, T2>(string eventName, Action<T1, T2> handler) { Remove(null, eventName, handler); }

        /// <summary>
        /// Forgets every handler registered on the object.
        /// </summary>
        public static void ClearEvents(object obj)
        {
            if (obj == null)
            {
                s_GlobalEvents.Clear();
            }
            else
            {
                s_ObjectEvents.Remove(obj);
            }
        }

        /// <summary>
        /// Forgets every handler, global and per object.
        /// </summary>
        public static void ClearTable()
        {
            s_GlobalEvents.Clear();
            s_ObjectEvents.Clear();
        }

        public static void RegisterEvent(string eventName, Action handler) { Add(null, eventName, handler); }
        public static void RegisterEvent(object obj, string eventName, Action handler) { Add(obj, eventName, handler); }
        public static void UnregisterEvent(string eventName, Action handler) { Remove(null, eventName, handler); }
        public static void UnregisterEvent(object obj, string eventName, Action handler) { Remove(obj, eventName, handler); }
        public static void RegisterUnregisterEvent(bool register, string eventName, Action handler) { if (register) { Add(null, eventName, handler); } else { Remove(null, eventName, handler); } }
        public static void RegisterUnregisterEvent(bool register, object obj, string eventName, Action handler) { if (register) { Add(obj, eventName, handler); } else { Remove(obj, eventName, handler); } }
        public static void ExecuteEvent(string eventName)
        {
            foreach (var handler in Handlers(null, eventName))
            {
                if (handler is Action action)
                {
                    action();
                }
            }
        }
        public static void ExecuteEvent(object obj, string eventName)
        {
            foreach (var handler in Handlers(obj, eventName))
            {
                if (handler is Action action)
                {
                    action();
                }
            }
        }

        public static void RegisterEvent<T1>(string eventName, Action<T1> handler) { Add(null, eventName, handler); }
        public static void RegisterEvent<T1>(object obj, string eventName, Action<T1> handler) { Add(obj, eventName, handler); }
        public static void UnregisterEvent<T1>(string eventName, Action<T1> handler) { Remove(null, eventName, handler); }
        public static void UnregisterEvent<T1>(object obj, string eventName, Action<T1> handler) { Remove(obj, eventName, handler); }
        public static void RegisterUnregisterEvent<T1>(bool register, string eventName, Action<T1> handler) { if (register) { Add(null, eventName, handler); } else { Remove(null, eventName, handler); } }
        public static void RegisterUnregisterEvent<T1>(bool register, object obj, string eventName, Action<T1> handler) { if (register) { Add(obj, eventName, handler); } else { Remove(obj, eventName, handler); } }
        public static void ExecuteEvent<T1>(string eventName, T1 arg1)
        {
            foreach (var handler in Handlers(null, eventName))
            {
                if (handler is Action<T1> action)
                {
                    action(arg1);
                }
            }
        }
        public static void ExecuteEvent<T1>(object obj, string eventName, T1 arg1)
        {
            foreach (var handler in Handlers(obj, eventName))
            {
                if (handler is Action<T1> action)
                {
                    action(arg1);
                }
            }
        }

        public static void RegisterEvent<T1, T2>(string eventName, Action<T1, T2> handler) { Add(null, eventName, handler); }
        public static void RegisterEvent<T1, T2>(object obj, string eventName, Action<T1, T2> handler) { Add(obj, eventName, handler); }
        public static void UnregisterEvent<T1, T2>(string eventName, Action<T1, T2> handler) { Remove(null, eventName, handler); }
        public static void UnregisterEvent<T1, T2>(object obj, string eventName, Action<T1, T2> handler) { Remove(obj, eventName, handler); }
        public static void RegisterUnregisterEvent<T1, T2>(bool register, string eventName, Action<T1, T2> handler) { if (register) { Add(null, eventName, handler); } else { Remove(null, eventName, handler); } }
        public static void RegisterUnregisterEvent<T1, T2>(bool register, object obj, string eventName, Action<T1, T2> handler) { if (register) { Add(obj, eventName, handler); } else { Remove(obj, eventName, handler); } }
        public static void ExecuteEvent<T1, T2>(string eventName, T1 arg1, T2 arg2)
        {
            foreach (var handler in Handlers(null, eventName))
            {
                if (handler is Action<T1, T2> action)
                {
                    action(arg1, arg2);
                }
            }
        }
        public static void ExecuteEvent<T1, T2>(object obj, string eventName, T1 arg1, T2 arg2)
        {
            foreach (var handler in Handlers(obj, eventName))
            {
                if (handler is Action<T1, T2> action)
                {
                    action(arg1, arg2);
                }
            }
        }

        public static void RegisterEvent<T1, T2, T3>(string eventName, Action<T1, T2, T3> handler) { Add(null, eventName, handler); }
        public static void RegisterEvent<T1, T2, T3>(object obj, string eventName, Action<T1, T2, T3> handler) { Add(obj, eventName, handler); }
        public static void UnregisterEvent<T1, T2, T3>(string eventName, Action<T1, T2, T3> handler) { Remove(null, eventName, handler); }
        public static void UnregisterEvent<T1, T2, T3>(object obj, string eventName, Action<T1, T2, T3> handler) { Remove(obj, eventName, handler); }
        public static void RegisterUnregisterEvent<T1, T2, T3>(bool register, string eventName, Action<T1, T2, T3> handler) { if (register) { Add(null, eventName, handler); } else { Remove(null, eventName, handler); } }
        public static void RegisterUnregisterEvent<T1, T2, T3>(bool register, object obj, string eventName, Action<T1, T2, T3> handler) { if (register) { Add(obj, eventName, handler); } else { Remove(obj, eventName, handler); } }
        public static void ExecuteEvent<T1, T2, T3>(string eventName, T1 arg1, T2 arg2, T3 arg3)
        {
            foreach (var handler in Handlers(null, eventName))
            {
                if (handler is Action<T1, T2, T3> action)
                {
                    action(arg1, arg2, arg3);
                }
            }
        }
        public static void ExecuteEvent<T1, T2, T3>(object obj, string eventName, T1 arg1, T2 arg2, T3 arg3)
        {
            foreach (var handler in Handlers(obj, eventName))
            {
                if (handler is Action<T1, T2, T3> action)
                {
                    action(arg1, arg2, arg3);
                }
            }
        }

        public static void RegisterEvent<T1, T2, T3, T4>(string eventName, Action<T1, T2, T3, T4> handler) { Add(null, eventName, handler); }
        public static void RegisterEvent<T1, T2, T3, T4>(object obj, string eventName, Action<T1, T2, T3, T4> handler) { Add(obj, eventName, handler); }
        public static void UnregisterEvent<T1, T2, T3, T4>(string eventName, Action<T1, T2, T3, T4> handler) { Remove(null, eventName, handler); }
        public static void UnregisterEvent<T1, T2, T3, T4>(object obj, string eventName, Action<T1, T2, T3, T4> handler) { Remove(obj, eventName, handler); }
        public static void RegisterUnregisterEvent<T1, T2, T3, T4>(bool register, string eventName, Action<T1, T2, T3, T4> handler) { if (register) { Add(null, eventName, handler); } else { Remove(null, eventName, handler); } }
        public static void RegisterUnregisterEvent<T1, T2, T3, T4>(bool register, object obj, string eventName, Action<T1, T2, T3, T4> handler) { if (register) { Add(obj, eventName, handler); } else { Remove(obj, eventName, handler); } }
        public static void ExecuteEvent<T1, T2, T3, T4>(string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            foreach (var handler in Handlers(null, eventName))
            {
                if (handler is Action<T1, T2, T3, T4> action)
                {
                    action(arg1, arg2, arg3, arg4);
                }
            }
        }
        public static void ExecuteEvent<T1, T2, T3, T4>(object obj, string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
        {
            foreach (var handler in Handlers(obj, eventName))
            {
                if (handler is Action<T1, T2, T3, T4> action)
                {
                    action(arg1, arg2, arg3, arg4);
                }
            }
        }

        public static void RegisterEvent<T1, T2, T3, T4, T5>(string eventName, Action<T1, T2, T3, T4, T5> handler) { Add(null, eventName, handler); }
        public static void RegisterEvent<T1, T2, T3, T4, T5>(object obj, string eventName, Action<T1, T2, T3, T4, T5> handler) { Add(obj, eventName, handler); }
        public static void UnregisterEvent<T1, T2, T3, T4, T5>(string eventName, Action<T1, T2, T3, T4, T5> handler) { Remove(null, eventName, handler); }
        public static void UnregisterEvent<T1, T2, T3, T4, T5>(object obj, string eventName, Action<T1, T2, T3, T4, T5> handler) { Remove(obj, eventName, handler); }
        public static void RegisterUnregisterEvent<T1, T2, T3, T4, T5>(bool register, string eventName, Action<T1, T2, T3, T4, T5> handler) { if (register) { Add(null, eventName, handler); } else { Remove(null, eventName, handler); } }
        public static void RegisterUnregisterEvent<T1, T2, T3, T4, T5>(bool register, object obj, string eventName, Action<T1, T2, T3, T4, T5> handler) { if (register) { Add(obj, eventName, handler); } else { Remove(obj, eventName, handler); } }
        public static void ExecuteEvent<T1, T2, T3, T4, T5>(string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            foreach (var handler in Handlers(null, eventName))
            {
                if (handler is Action<T1, T2, T3, T4, T5> action)
                {
                    action(arg1, arg2, arg3, arg4, arg5);
                }
            }
        }
        public static void ExecuteEvent<T1, T2, T3, T4, T5>(object obj, string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
        {
            foreach (var handler in Handlers(obj, eventName))
            {
                if (handler is Action<T1, T2, T3, T4, T5> action)
                {
                    action(arg1, arg2, arg3, arg4, arg5);
                }
            }
        }

        public static void RegisterEvent<T1, T2, T3, T4, T5, T6>(string eventName, Action<T1, T2, T3, T4, T5, T6> handler) { Add(null, eventName, handler); }
        public static void RegisterEvent<T1, T2, T3, T4, T5, T6>(object obj, string eventName, Action<T1, T2, T3, T4, T5, T6> handler) { Add(obj, eventName, handler); }
        public static void UnregisterEvent<T1, T2, T3, T4, T5, T6>(string eventName, Action<T1, T2, T3, T4, T5, T6> handler) { Remove(null, eventName, handler); }
        public static void UnregisterEvent<T1, T2, T3, T4, T5, T6>(object obj, string eventName, Action<T1, T2, T3, T4, T5, T6> handler) { Remove(obj, eventName, handler); }
        public static void RegisterUnregisterEvent<T1, T2, T3, T4, T5, T6>(bool register, string eventName, Action<T1, T2, T3, T4, T5, T6> handler) { if (register) { Add(null, eventName, handler); } else { Remove(null, eventName, handler); } }
        public static void RegisterUnregisterEvent<T1, T2, T3, T4, T5, T6>(bool register, object obj, string eventName, Action<T1, T2, T3, T4, T5, T6> handler) { if (register) { Add(obj, eventName, handler); } else { Remove(obj, eventName, handler); } }
        public static void ExecuteEvent<T1, T2, T3, T4, T5, T6>(string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6)
        {
            foreach (var handler in Handlers(null, eventName))
            {
                if (handler is Action<T1, T2, T3, T4, T5, T6> action)
                {
                    action(arg1, arg2, arg3, arg4, arg5, arg6);
                }
            }
        }
        public static void ExecuteEvent<T1, T2, T3, T4, T5, T6>(object obj, string eventName, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6)
        {
            foreach (var handler in Handlers(obj, eventName))
            {
                if (handler is Action<T1, T2, T3, T4, T5, T6> action)
                {
                    action(arg1, arg2, arg3, arg4, arg5, arg6);
                }
            }
        }
    }
}
