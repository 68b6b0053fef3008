namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Answers whether a player is dead.
    /// </summary>
    public class DeathState
    {
        private readonly Player player;

        public DeathState(Player player)
        {
            this.player = player;
        }

        /// <summary>
        /// True when the player's death is recorded, which the server's damage sets.
        /// </summary>
        public bool IsDeadServer()
        {
            return player != null && player.IsDead;
        }
    }
}
