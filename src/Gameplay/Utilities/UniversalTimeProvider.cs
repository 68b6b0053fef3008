using Photon.Pun;
using UnityEngine;

namespace Gameplay.Utilities
{
    /// <summary>
    /// The time all players share: the room's network time while in a room, else the local game
    /// time.
    /// </summary>
    public static class UniversalTimeProvider
    {
        public static float UniversalTime => PhotonNetwork.InRoom ? (float)PhotonNetwork.Time : Time.time;
    }
}
