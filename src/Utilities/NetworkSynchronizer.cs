using System;
using System.Collections.Generic;
using Photon.Pun;

namespace Utilities
{
    /// <summary>
    /// Named float values shared through a PhotonView: one client sends a value under a key, and
    /// every listener of that view and key receives it. Synchronized values are also kept, so a
    /// reader that comes later still gets the last one sent.
    /// </summary>
    public class NetworkSynchronizer
    {
        public static NetworkSynchronizer Instance { get; } = new NetworkSynchronizer();

        public readonly Dictionary<(int viewId, string key), float> _syncedValues = new Dictionary<(int viewId, string key), float>();

        /// <summary>
        /// Raised for every value sent: the view, the key and the value.
        /// </summary>
        public event Action<PhotonView, string, float> OnNetworkValueUpdated;

        public void SendNetworkValueUpdate(PhotonView view, string key, float value, bool synchronized = false)
        {
            if (synchronized)
            {
                _syncedValues[(view.ViewID, key)] = value;
            }

            OnNetworkValueUpdated?.Invoke(view, key, value);
        }

        /// <summary>
        /// The last synchronized value sent under this view and key, if any.
        /// </summary>
        public bool TryGetNetworkValue(PhotonView view, string key, out float value)
        {
            return _syncedValues.TryGetValue((view.ViewID, key), out value);
        }
    }
}
