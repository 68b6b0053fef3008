namespace SYSALIN.GameLoopStateMachine.GameStates
{
    /// <summary>
    /// Shortcuts from a game state to the flow the game loop is running: ActiveFlow is the flow of the
    /// current game state machine.
    /// </summary>
    public static class StateUtils
    {
        private static PlayFlow _activeFlow;

        public static PlayFlow ActiveFlow
        {
            get
            {
                if (_activeFlow == null || _activeFlow.Machine != GameStateMachine.Current)
                {
                    _activeFlow = new PlayFlow(GameStateMachine.Current);
                }
                return _activeFlow;
            }
        }
    }

    /// <summary>
    /// The player's way through the game loop's menus: EnterPlayMenu takes the game state machine back
    /// to the lobby, where a new game is set up (used when joining another game fails).
    /// </summary>
    public class PlayFlow
    {
        public GameStateMachine Machine { get; }

        public PlayFlow(GameStateMachine machine)
        {
            Machine = machine;
        }

        public void EnterPlayMenu()
        {
            if (Machine == null)
            {
                return;
            }
            Machine.TransitionTo<GameStateCaptainLobby>();
        }
    }
}
