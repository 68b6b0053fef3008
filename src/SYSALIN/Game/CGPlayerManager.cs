using Photon.Pun;

namespace SYSALIN.Game
{
    /// <summary>
    /// Maps the game's player numbers to Photon players: a player's number is its actor number.
    /// </summary>
    public static partial class CGPlayerManager
    {
        /// <summary>
        /// The player's number; 0 when there is no player.
        /// </summary>
        public static int GetPlayer(Photon.Realtime.Player player)
        {
            return player?.ActorNumber ?? 0;
        }

        /// <summary>
        /// The Photon player with the number, or null when the room has none.
        /// </summary>
        public static Photon.Realtime.Player GetUser(int player)
        {
            return PhotonNetwork.CurrentRoom?.GetPlayer(player);
        }
    }
}
