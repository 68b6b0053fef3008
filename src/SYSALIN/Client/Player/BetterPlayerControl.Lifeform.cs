using SYSALIN.Ship.Object;

namespace SYSALIN.Client.Player
{
    public static partial class BetterPlayerControl
    {
        /// <summary>
        /// The local player's lifeform; null while there is no local player.
        /// </summary>
        public static ILifeform LocalLifeform => SYSALIN.Game.Player.LocalPlayer.Instance;
    }
}
