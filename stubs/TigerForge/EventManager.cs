// Stand-in for TigerForge's Easy Event Manager (asset store): named events emitted in this process, with the last data sent under each name kept.
using System.Collections.Generic;

namespace TigerForge
{
    /// <summary>
    /// Global named events. Emitting counts the event and keeps the data sent with it, so it can be
    /// read back per name; nothing in the game listens through this library.
    /// </summary>
    public static class EventManager
    {
        private static readonly Dictionary<string, int> _emitted = new Dictionary<string, int>();

        private static readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public static void EmitEvent(string eventName)
        {
            _emitted.TryGetValue(eventName, out var count);
            _emitted[eventName] = count + 1;
        }

        public static void EmitEventData(string eventName, object data)
        {
            _data[eventName] = data;
            EmitEvent(eventName);
        }
    }
}
