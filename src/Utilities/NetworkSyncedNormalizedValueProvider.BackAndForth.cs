using Photon.Pun;
using UnityEngine;

namespace Utilities
{
    /// <summary>
    /// The ping-pong timeline: from the shared server clock, so every client reads the same value.
    /// </summary>
    public partial class NetworkSyncedNormalizedValueProvider
    {
        /// <summary>
        /// Goes from 0 to 1 in the given milliseconds and back again, offset by
        /// InitialNormalizedProgress; the value is kept in NetworkSyncedNormalizedValue.
        /// </summary>
        public float BackAndForthMs(float timeMs)
        {
            if (timeMs <= 0f)
            {
                return NetworkSyncedNormalizedValue;
            }

            double progress = (unchecked((uint)PhotonNetwork.ServerTimestamp) / (double)timeMs + InitialNormalizedProgress) % 2.0;
            NetworkSyncedNormalizedValue = (float)(progress <= 1.0 ? progress : 2.0 - progress);
            return NetworkSyncedNormalizedValue;
        }
    }
}
