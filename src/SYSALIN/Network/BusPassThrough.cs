using System;

namespace SYSALIN.Network
{
    /// <summary>
    /// Handlers that reach a listener through a model or view bus.
    /// </summary>
    public static class BusPassThrough
    {
        /// <summary>
        /// A handler without arguments that runs <paramref name="handler"/> while the bus lives;
        /// once the bus is destroyed the handler does nothing.
        /// </summary>
        public static Action ZeroPassThroughEvent(this AbstractBus bus, Action handler)
        {
            return () =>
            {
                if (bus != null)
                    handler?.Invoke();
            };
        }
    }
}
