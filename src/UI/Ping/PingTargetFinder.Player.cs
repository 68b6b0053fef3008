using SYSALIN.Game.Player;
using UnityEngine;

namespace UI.Ping
{
    public abstract partial class PingTargetFinder
    {
        /// <summary>
        /// Asked first by the finders: no target is looked for unless the player is in their pose.
        /// </summary>
        public PlayerPoseChecker playerChecker = new PlayerPoseChecker();

        /// <summary>
        /// The local player's character, asked whether it is in practice.
        /// </summary>
        public LocalPlayer playerCharacter => LocalPlayer.Instance;

        /// <summary>
        /// The pingable item the local player carries in the world, or null.
        /// </summary>
        public PingableItem GetPingableItemInWorldSpace()
        {
            var player = LocalPlayer.Instance;
            return player != null ? player.GetComponentInChildren<PingableItem>() : null;
        }
    }
}
