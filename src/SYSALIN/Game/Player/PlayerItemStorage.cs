namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's carried items as the clone tube sees them: whether they may be shown.
    /// </summary>
    public class PlayerItemStorage
    {
        /// <summary>
        /// True while the stored items must stay hidden (the player is inside a clone tube).
        /// </summary>
        public bool BlockReveal;
    }
}
