using System;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// Raised with the local player whenever they leave their clone tube.
        /// </summary>
        public static event Action<Player> LocalPlayerExitedClonetube;

        public static void RaiseLocalPlayerExitedClonetube(Player player)
        {
            LocalPlayerExitedClonetube?.Invoke(player);
        }
    }
}
