using System;
using SYSALIN.Network;

namespace SYSALIN.Ship.LogEvents
{
    /// <summary>
    /// LogEvent sent to its listeners: each event carries metadata (the channel it is shown on),
    /// and Send hands it to every handler added through On.
    /// </summary>
    public partial class LogEvent
    {
        private static Action<LogEvent> sent;

        public LogEventMetadata Metadata = new LogEventMetadata();

        /// <summary>
        /// Adds the handler of sent log events; the listener collection removes it again.
        /// </summary>
        public static void On(Action<LogEvent> handler, AutoUnsubscribeCollection listeners)
        {
            if (handler == null)
            {
                return;
            }

            sent += handler;
            listeners?.autoUnsubscribe.Add(() => sent -= handler);
        }

        /// <summary>
        /// Sends the log event to its listeners.
        /// </summary>
        public static void Send(LogEvent logEvent)
        {
            if (logEvent != null)
            {
                sent?.Invoke(logEvent);
            }
        }
    }

    /// <summary>
    /// Where a log event is shown.
    /// </summary>
    public class LogEventMetadata
    {
        public EChannel Channel = EChannel.Global;
    }

    /// <summary>
    /// The channels log events are shown on: everyone (global) or the ship's own log.
    /// </summary>
    public enum EChannel
    {
        Global,
        Ship
    }
}
