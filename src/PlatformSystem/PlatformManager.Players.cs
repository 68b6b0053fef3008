using Photon.Pun;

namespace PlatformSystem
{
    public partial class PlatformManager
    {
        /// <summary>
        /// The players in the room now.
        /// </summary>
        public static Photon.Realtime.Player[] PlayersInGame => PhotonNetwork.PlayerList;
    }
}
