using System.Collections.Generic;

namespace SYSALIN.Network
{
    /// <summary>
    /// Hands streamed channel values on to the model's outside readers: there are none on this
    /// machine, so the latest value of each channel is kept.
    /// </summary>
    public static class BusIPC
    {
        private static readonly Dictionary<string, object> _latestValues = new Dictionary<string, object>();

        public static void AddValue<T>(string channelId, T value)
        {
            _latestValues[channelId] = value;
        }
    }
}
