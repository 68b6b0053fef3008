namespace SYSALIN.GameLoopStateMachine
{
    public partial class GameState
    {
        /// <summary>
        /// Puts the client's flow back at its start, where it joins a game.
        /// </summary>
        public static void StartClientState()
        {
            GameStateMachine.Current.TransitionTo<GameStates.GSClientStartGame>();
        }
    }
}
