using SYSALIN.Game.Player;

namespace SYSALIN
{
    public static partial class ClientPlayer
    {
        /// <summary>
        /// The pawn this client plays: the local player's character; null before it spawns.
        /// </summary>
        public static LocalPlayer ClientPlayerPawn => LocalPlayer.Instance;
    }
}
