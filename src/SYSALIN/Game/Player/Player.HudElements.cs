using System;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// Raised when a HUD element category (the int value of a HUDElementCategory) is shown or
        /// hidden for one player.
        /// </summary>
        public static event Action<Player, int, bool> PlayerHUDElementsActivationStatusChanged;

        /// <summary>
        /// Raised when a HUD element category is shown or hidden for every player.
        /// </summary>
        public static event Action<int, bool> PlayerHUDElementsActivationStatusChangedForAll;
    }
}
