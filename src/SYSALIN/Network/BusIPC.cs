using System.Collections.Generic;

namespace SYSALIN.Network
{
    /// <summary>
    /// The bus's outgoing queue to other processes: each value published on a streamed channel is
    /// queued with its channel id, in publishing order. This build has no other process, so the
    /// values stay queued.
    /// </summary>
    public static class BusIPC
    {
        public static readonly Queue<KeyValuePair<string, object>> values = new Queue<KeyValuePair<string, object>>();

        public static void AddValue(string id, object value)
        {
            values.Enqueue(new KeyValuePair<string, object>(id, value));
        }
    }
}
