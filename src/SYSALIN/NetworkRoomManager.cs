using Photon.Pun;

namespace SYSALIN
{
    /// <summary>
    /// The room this client is in, as the ship's seats see it.
    /// </summary>
    public class NetworkRoomManager
    {
        public static NetworkRoomManager Instance { get; } = new NetworkRoomManager();

        /// <summary>
        /// This client's player in the room.
        /// </summary>
        public Photon.Realtime.Player LocalPlayer => PhotonNetwork.LocalPlayer;
    }
}
