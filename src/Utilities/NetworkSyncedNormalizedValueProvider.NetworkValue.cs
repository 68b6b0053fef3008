/*
 * Keeps InitialNormalizedProgress in step with the network value stored under NetworkValueKey for
 * the PhotonView above this object. It reads any stored value on enable and takes updates while
 * enabled. OnEnable and OnDisable pair the event subscription.
 */
using Photon.Pun;

namespace Utilities
{
    /// <summary>
    /// The starting offset of the timeline, received through NetworkSynchronizer under
    /// NetworkValueKey on the PhotonView above this object.
    /// </summary>
    public partial class NetworkSyncedNormalizedValueProvider
    {
        public string NetworkValueKey;

        public void OnEnable()
        {
            // Subscribes before reading, so updates are taken even when no value is stored yet.
            NetworkSynchronizer.Instance.OnNetworkValueUpdated += OnNetworkValueUpdated;
            var view = GetComponentInParent<PhotonView>();
            // With no view, or no stored value, the current progress is left unchanged.
            if (view != null && NetworkSynchronizer.Instance.TryGetNetworkValue(view, NetworkValueKey, out var offset))
            {
                InitialNormalizedProgress = offset;
            }
        }

        public void OnDisable()
        {
            NetworkSynchronizer.Instance.OnNetworkValueUpdated -= OnNetworkValueUpdated;
        }

        public void OnNetworkValueUpdated(PhotonView view, string key, float value)
        {
            // Updates for other keys or other views are ignored. The view is looked up on each
            // update, not cached.
            if (key == NetworkValueKey && view != null && view == GetComponentInParent<PhotonView>())
            {
                InitialNormalizedProgress = value;
            }
        }
    }
}
