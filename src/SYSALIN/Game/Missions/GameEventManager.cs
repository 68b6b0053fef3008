using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Events by id (an EventId or CsEvent value) with one or two arguments: listeners are called
    /// in the order they began listening, with the arguments of each trigger whose types they
    /// take. The last arguments of each event are kept for listeners that want them at once.
    /// </summary>
    public class GameEventManager
    {
        public readonly Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();
        public readonly Dictionary<object, object[]> lastArguments = new Dictionary<object, object[]>();

        public void BeginListening<T>(object eventId, Action<T> listener, bool receiveLast = true)
        {
            Add(eventId, listener, receiveLast);
        }

        public void BeginListening<T1, T2>(object eventId, Action<T1, T2> listener, bool receiveLast = true)
        {
            Add(eventId, listener, receiveLast);
        }

        public void StopListening(object eventId, Delegate listener)
        {
            if (listeners.TryGetValue(eventId, out var list))
            {
                list.Remove(listener);
            }
        }

        public void TriggerEvent<T>(object eventId, T argument)
        {
            Trigger(eventId, new object[] { argument });
        }

        public void TriggerEvent<T1, T2>(object eventId, T1 first, T2 second)
        {
            Trigger(eventId, new object[] { first, second });
        }

        public void Add(object eventId, Delegate listener, bool receiveLast)
        {
            if (!listeners.TryGetValue(eventId, out var list))
            {
                list = new List<Delegate>();
                listeners[eventId] = list;
            }
            list.Add(listener);
            if (receiveLast && lastArguments.TryGetValue(eventId, out var last))
            {
                Call(listener, last);
            }
        }

        public void Trigger(object eventId, object[] arguments)
        {
            lastArguments[eventId] = arguments;
            if (!listeners.TryGetValue(eventId, out var list))
            {
                return;
            }
            foreach (var listener in list.ToArray())
            {
                Call(listener, arguments);
            }
        }

        /// <summary>
        /// Calls the listener when it takes as many arguments as given, of fitting types.
        /// </summary>
        public static void Call(Delegate listener, object[] arguments)
        {
            var parameters = listener.Method.GetParameters();
            if (parameters.Length != arguments.Length)
            {
                return;
            }
            for (int i = 0; i < parameters.Length; i++)
            {
                if (arguments[i] != null && !parameters[i].ParameterType.IsInstanceOfType(arguments[i]))
                {
                    return;
                }
            }
            listener.DynamicInvoke(arguments);
        }
    }
}
