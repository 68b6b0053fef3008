using Photon.Pun;
using Photon.Realtime;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The players of the room as the spawners see them.
    /// </summary>
    public static class CsPlayer
    {
        /// <summary>
        /// This client's player in the room.
        /// </summary>
        public static Player Local => PhotonNetwork.LocalPlayer;
    }
}
