namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        /// <summary>
        /// The player's movement.
        /// </summary>
        public PlayerMovementController Movement => PlayerMovementController;
    }
}
