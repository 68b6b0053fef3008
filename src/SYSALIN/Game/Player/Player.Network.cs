using Photon.Pun;

namespace SYSALIN.Game.Player
{
    public partial class Player : IPhotonViewable
    {
        /// <summary>
        /// The player's name in the room.
        /// </summary>
        public string NetworkName => PlayerNickname;

        /// <summary>
        /// Removes the player from the room (only the master client may).
        /// </summary>
        public void Kick()
        {
            if (PhotonPlayer != null && PhotonNetwork.IsMasterClient)
            {
                PhotonNetwork.CloseConnection(PhotonPlayer);
            }
        }
    }
}
