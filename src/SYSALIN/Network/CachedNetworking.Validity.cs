using Photon.Pun;

namespace SYSALIN.Network
{
    public static partial class CachedNetworking
    {
        /// <summary>
        /// The network data can be read once this client is in a room with its local player.
        /// </summary>
        public static bool IsValid()
        {
            return PhotonNetwork.InRoom && PhotonNetwork.LocalPlayer != null;
        }
    }
}
