/*
 * Adds keyed publish-subscribe to any bus without changing the bus type. Handlers live in a table
 * attached to each bus instance: Connect appends to the list under a key, and Raise calls every
 * handler whose delegate type matches the arguments. Because the table holds each bus weakly, a
 * bus that is no longer referenced takes its handlers with it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SYSALIN.Network
{
    /// <summary>
    /// Named events on a model or view bus: handlers connect under a key (an event name) and run,
    /// in the order they connected, whenever the bus raises that key.
    /// </summary>
    public static class BusConnections
    {
        /// <summary>
        /// ConditionalWeakTable keeps each bus's dictionary alive only as long as the bus itself,
        /// and never keeps the bus alive.
        /// </summary>
        private static readonly ConditionalWeakTable<AbstractBus, Dictionary<object, List<Delegate>>> s_connections =
            new ConditionalWeakTable<AbstractBus, Dictionary<object, List<Delegate>>>();

        public static void Connect<T>(this AbstractBus bus, object key, Action<T> handler) => Add(bus, key, handler);

        public static void Connect<T1, T2>(this AbstractBus bus, object key, Action<T1, T2> handler) => Add(bus, key, handler);

        public static void Connect<T1, T2, T3>(this AbstractBus bus, object key, Action<T1, T2, T3> handler) => Add(bus, key, handler);

        public static void Disconnect(this AbstractBus bus, object key, Delegate handler)
        {
            // List.Remove drops only the first equal delegate, so a handler connected twice must
            // be disconnected twice.
            if (s_connections.TryGetValue(bus, out var table) && table.TryGetValue(key, out var handlers))
                handlers.Remove(handler);
        }

        public static void Raise<T>(this AbstractBus bus, object key, T arg)
        {
            // A handler of another signature is skipped: an Action<int> under the key is not
            // called by Raise<string>.
            foreach (var handler in Handlers(bus, key))
                (handler as Action<T>)?.Invoke(arg);
        }

        public static void Raise<T1, T2>(this AbstractBus bus, object key, T1 arg1, T2 arg2)
        {
            foreach (var handler in Handlers(bus, key))
                (handler as Action<T1, T2>)?.Invoke(arg1, arg2);
        }

        public static void Raise<T1, T2, T3>(this AbstractBus bus, object key, T1 arg1, T2 arg2, T3 arg3)
        {
            foreach (var handler in Handlers(bus, key))
                (handler as Action<T1, T2, T3>)?.Invoke(arg1, arg2, arg3);
        }

        private static void Add(AbstractBus bus, object key, Delegate handler)
        {
            // A null bus, key or handler is ignored without any error.
            if (bus == null || key == null || handler == null)
                return;
            var table = s_connections.GetOrCreateValue(bus);
            if (!table.TryGetValue(key, out var handlers))
                table[key] = handlers = new List<Delegate>();
            handlers.Add(handler);
        }

        private static Delegate[] Handlers(AbstractBus bus, object key)
        {
            // A copy is returned, so handlers may connect or disconnect while a raise is running.
            if (bus != null && key != null && s_connections.TryGetValue(bus, out var table) && table.TryGetValue(key, out var handlers))
                return handlers.ToArray();
            return Array.Empty<Delegate>();
        }
    }
}
