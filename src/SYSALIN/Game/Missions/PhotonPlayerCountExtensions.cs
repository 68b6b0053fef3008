using Photon.Pun;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The count of players in a player's room, as the missions scale with it.
    /// </summary>
    public static class PhotonPlayerCountExtensions
    {
        /// <summary>
        /// The players in the room the player is in; 1 (the player alone) outside a room.
        /// </summary>
        public static int Photon_PlayerCount_EditorProps(this Photon.Realtime.Player player)
        {
            var room = PhotonNetwork.CurrentRoom;
            return room != null ? room.PlayerCount : 1;
        }
    }
}
