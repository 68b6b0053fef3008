namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's attributes kept by its player checker.
    /// </summary>
    public static class PlayerAttributes
    {
        /// <summary>
        /// The resources the environment adds to or takes from the player.
        /// </summary>
        public enum Resource
        {
            IRRADIATION
        }
    }
}
