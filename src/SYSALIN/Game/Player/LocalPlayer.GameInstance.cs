namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The local player's instance in the running game.
        /// </summary>
        public static LocalPlayer GameInstance => Instance;
    }
}
