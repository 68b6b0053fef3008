using System;

namespace SYSALIN
{
    /// <summary>
    /// The session's players by actor number, and the short messages the game sends them (a build
    /// process tells its requester "construct", "deconstruct" or "upgrade" when it completes).
    /// </summary>
    public static partial class CGGameManager
    {
        /// <summary>
        /// Raised with the player and the message for each message sent.
        /// </summary>
        public static event Action<Photon.Realtime.Player, string> MessageSent;

        public static Photon.Realtime.Player GetPlayerOrNull(int actorNumber)
        {
            return SYSALIN.Game.CGPlayerManager.GetUser(actorNumber);
        }

        /// <summary>
        /// Like <see cref="GetPlayerOrNull"/>, but logs when the player is not in the room.
        /// </summary>
        public static Photon.Realtime.Player GetPlayer(int actorNumber)
        {
            var player = GetPlayerOrNull(actorNumber);
            if (player == null)
            {
                UnityEngine.Debug.LogWarning($"No player with actor number {actorNumber} in the room");
            }

            return player;
        }

        public static void SendMessage(Photon.Realtime.Player player, string message)
        {
            MessageSent?.Invoke(player, message);
        }
    }
}
