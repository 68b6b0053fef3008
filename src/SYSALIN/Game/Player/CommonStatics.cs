using SYSALIN.Space;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Questions about the players of the match asked from anywhere.
    /// </summary>
    public static class CommonStatics
    {
        /// <summary>
        /// True if an active player has this actor number and is not dead.
        /// </summary>
        public static bool IsPlayerAlive(int actorId)
        {
            var player = Player.GetByActorId(actorId);
            return player != null && !player.IsDead;
        }
    }
}
