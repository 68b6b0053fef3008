using Photon.Pun;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// What a co-op buddy's HUD asks of a player: whether the local player leads, and whether this
    /// player's microphone is muted.
    /// </summary>
    public partial class Player
    {
        /// <summary>
        /// The leader is the room's master client; true when that is the local player.
        /// </summary>
        public bool LocalPlayerIsLeader => PhotonNetwork.IsMasterClient;

        /// <summary>
        /// As the voice service reports it for this player's cloud id; false without a voice
        /// service or a network player.
        /// </summary>
        public bool IsMicrophoneMuted => PhotonPlayer != null && VoipService.Instance != null
            && VoipService.Instance.IsMicrophoneMuted(PhotonPlayer.UserId);
    }
}
