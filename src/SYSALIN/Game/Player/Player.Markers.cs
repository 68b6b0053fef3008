namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// The player playing on this client, as the markers reach it; null before one spawned.
        /// </summary>
        public static LocalPlayer LocalPlayer => SYSALIN.Game.Player.LocalPlayer.Instance;
    }
}
