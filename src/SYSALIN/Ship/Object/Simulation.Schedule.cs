using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// Scheduled simulation events and the resources they set on wrecks.
    /// </summary>
    public static partial class Simulation
    {
        /// <summary>
        /// A change to the simulation, run on the next Tick after it is scheduled.
        /// </summary>
        public abstract class Event
        {
            public abstract void Execute();
        }

        public static readonly Queue<Event> ScheduledEvents = new Queue<Event>();

        /// <summary>
        /// Resource amounts by wreck id and resource kind.
        /// </summary>
        public static readonly Dictionary<(int wreckId, int kind), int> Resources = new Dictionary<(int wreckId, int kind), int>();

        /// <summary>
        /// Creates an event of type T and queues it; the caller sets it up before the next Tick.
        /// </summary>
        public static T Schedule<T>() where T : Event, new()
        {
            var ev = new T();
            ScheduledEvents.Enqueue(ev);
            return ev;
        }

        /// <summary>
        /// Runs every queued event in the order scheduled; events scheduled while running wait for
        /// the following Tick.
        /// </summary>
        public static void Tick()
        {
            var count = ScheduledEvents.Count;
            for (var i = 0; i < count; i++)
            {
                ScheduledEvents.Dequeue().Execute();
            }
        }

        /// <summary>
        /// Sets (not adds) the amount of a resource kind held by a wreck.
        /// </summary>
        public static void SetResource(int wreckId, int kind, int amount)
        {
            Resources[(wreckId, kind)] = amount;
        }
    }
}
