using Photon.Pun;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// Network facts the ship systems share.
    /// </summary>
    public static class SharedNetworkUtils
    {
        /// <summary>
        /// True in a networked room; false offline or out of a room.
        /// </summary>
        public static bool isMultiplayer => PhotonNetwork.InRoom && !PhotonNetwork.OfflineMode;
    }
}
