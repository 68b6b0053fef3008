namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player as the character-state objectives read it: the local player, the character
    /// played, and what it is doing.
    /// </summary>
    public partial class Player
    {
        /// <summary>
        /// The local player.
        /// </summary>
        public static Player Instance => Local;

        /// <summary>
        /// The character the player plays: the player itself.
        /// </summary>
        public Player PlayingCharacter => this;

        public bool IsPiloting { get; set; }
        public bool IsLookingAtTerminal { get; set; }
        public bool IsThrusterBoostEngaged { get; set; }
    }
}
