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

        /// <summary>
        /// Starts joining a game from the client's start; the promise is rejected when the flow
        /// cannot get there.
        /// </summary>
        public static RSG.IPromise StartGame()
        {
            try
            {
                StartClientState();
                return RSG.Promise.Resolved();
            }
            catch (System.Exception e)
            {
                return RSG.Promise.Rejected(e);
            }
        }
    }
}
