using System;
using System.Collections.Generic;

namespace SYSALIN
{
    /// <summary>
    /// A message from this client: values written in order, then sent to its target. The server
    /// side listens on Sent; in a room on this machine that is the same process.
    /// </summary>
    public class ClientPacket
    {
        public static event Action<ClientPacket> Sent;

        private readonly List<object> values = new List<object>();

        public ClientPacket(BroadcastTarget target)
        {
            Target = target;
        }

        public BroadcastTarget Target { get; }

        /// <summary>
        /// The written values, in the order they were written.
        /// </summary>
        public IReadOnlyList<object> Values => values;

        public void Write(object value)
        {
            values.Add(value);
        }

        public void Send()
        {
            Sent?.Invoke(this);
        }
    }
}
