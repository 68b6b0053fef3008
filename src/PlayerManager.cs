namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The players of the game and the states a player can be in.
    /// </summary>
    public partial class PlayerManager
    {
        public enum PlayerState
        {
            Alive,
            Dead
        }
    }
}
