using SYSALIN.GameLoopStateMachine.GameStates;

namespace SYSALIN.GameLoopStateMachine
{
    public partial class GameState
    {
        public static GameState Get { get; } = new GameState();

        /// <summary>
        /// Whether the game loop is in the game itself.
        /// </summary>
        public bool IsGameStarted => GameStateMachine.Current != null && GameStateMachine.Current.CurrentState is GSIngame;
    }
}
