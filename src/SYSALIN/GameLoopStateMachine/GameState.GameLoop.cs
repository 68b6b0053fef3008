namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// Holds the game loop's phases as a nested type, so GameState can name both the type
    /// (GameState.GameLoop) and its own phase property (state.GameLoop).
    /// </summary>
    public abstract class GameStateBase
    {
        /// <summary>
        /// The phase of the game loop a game state is in. The values are the ones the project's
        /// callers compare with (PlayerVoiceStats: PRE_GAME, HUB).
        /// </summary>
        public enum GameLoop
        {
            PRE_GAME,
            HUB
        }
    }

    public partial class GameState : GameStateBase
    {
        /// <summary>
        /// The game loop phase of this state; PRE_GAME until it is set.
        /// </summary>
        public GameLoop GameLoop { get; set; }
    }
}
