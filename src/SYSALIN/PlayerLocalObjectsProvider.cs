using Photon.Pun;

namespace SYSALIN
{
    /// <summary>
    /// The kind of game this client plays: alone, or with others crewing together.
    /// </summary>
    public static class PlayerLocalObjectsProvider
    {
        /// <summary>
        /// No other client can be there: offline, or outside a room.
        /// </summary>
        public static bool IsSinglePlayer => PhotonNetwork.OfflineMode || !PhotonNetwork.InRoom;

        /// <summary>
        /// Set by the game mode when the players of the room crew together.
        /// </summary>
        public static bool IsCoop { get; set; }
    }
}
