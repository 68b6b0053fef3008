using Photon.Pun;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// The platform as the network knows it.
    /// </summary>
    public partial class SpacePlatform
    {
        /// <summary>
        /// The id of the network view on the platform or above it; -1 without one.
        /// </summary>
        public int PlatformNetworkId
        {
            get
            {
                PhotonView view = GetComponentInParent<PhotonView>();
                return view != null ? view.ViewID : -1;
            }
        }
    }
}
