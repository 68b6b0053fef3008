using Photon.Pun;

namespace SYSALIN.Game.Missions
{
    public partial class GameController
    {
        public partial class SessionView
        {
            /// <summary>
            /// The index of the enemy wave under way; 0 before the first.
            /// </summary>
            public int ActiveWaveIndex;
        }

        /// <summary>
        /// The player of this client.
        /// </summary>
        public Photon.Realtime.Player PlayerObjectLocal => PhotonNetwork.LocalPlayer;
    }
}
