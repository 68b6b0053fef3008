namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// Where the player is and what it does.
        /// </summary>
        public PlayerMode Mode;

        public readonly PlayerChecker PlayerChecker = new PlayerChecker();
    }
}
