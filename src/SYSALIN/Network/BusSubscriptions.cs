using System;
using SYSALIN.Ship.Object;

namespace SYSALIN.Network
{
    /// <summary>
    /// Named amount events on a model or view bus, for every unit or for one unit.
    /// </summary>
    public static class BusSubscriptions
    {
        public static void Subscribe(this AbstractBus bus, string key, Action<int> handler)
        {
            bus.Connect(key, handler);
        }

        /// <summary>
        /// Connects a handler of a resource's change, told the resource's type and new amount.
        /// </summary>
        public static void Subscribe(this AbstractBus bus, string key, Action<ResourceType, int> handler)
        {
            bus.Connect(key, handler);
        }

        /// <summary>
        /// Connects the handler to the event as raised for this unit alone; the bus raises it
        /// under the pair of the unit and the event name.
        /// </summary>
        public static void NoticeFor(this AbstractBus bus, object unit, string key, Action<int> handler)
        {
            bus.Connect((unit, key), handler);
        }

        public static void NoticeFor(this AbstractBus bus, object unit, string key, Action<ResourceType, int> handler)
        {
            bus.Connect((unit, key), handler);
        }
    }
}
