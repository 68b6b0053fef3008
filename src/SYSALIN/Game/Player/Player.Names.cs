namespace SYSALIN.Game.Player
{
    /// <summary>
    /// How a player is named on markers: its nickname and its PlayFab id.
    /// </summary>
    public partial class Player
    {
        /// <summary>
        /// The player's nickname in the room; empty without a network player.
        /// </summary>
        public string PlayerNickname => PhotonPlayer != null ? PhotonPlayer.NickName ?? string.Empty : string.Empty;

        /// <summary>
        /// The PlayFab id the player carries in the room; empty when it has none.
        /// </summary>
        public string PlayFabID => BlockList.GetPlayerPlayFabID(PhotonPlayer) ?? string.Empty;

        /// <summary>
        /// The name the player goes by aboard the craft: its nickname.
        /// </summary>
        public string GetNickname(SYSALIN.Space.OrbitObject.PilotedCraft spaceCraft)
        {
            return PlayerNickname;
        }
    }
}
