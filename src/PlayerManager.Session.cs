using Photon.Pun;

namespace SYSALIN.Game.Player
{
    public partial class PlayerManager
    {
        /// <summary>
        /// The local player's session as the server last reported it.
        /// </summary>
        public static SessionRecord LocalSessionInfo { get; set; } = new SessionRecord();

        /// <summary>
        /// The id the local player is known by on the network; null before one is given.
        /// </summary>
        public static string GetLocalPlayerId()
        {
            return PhotonNetwork.LocalPlayer?.UserId;
        }

        /// <summary>
        /// The local player's session id, level and experience.
        /// </summary>
        public class SessionRecord
        {
            public string PlayerSessionId;
            public int PlayerLevel;
            public int PlayerExp;
            public readonly PlayerServerProcessCore ServerProgress = new PlayerServerProcessCore();
        }
    }
}
