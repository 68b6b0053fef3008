namespace Client
{
    public partial class Game
    {
        /// <summary>
        /// The local player as the game follows it.
        /// </summary>
        public GamePlayer Player { get; } = new GamePlayer();
    }
}
