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
        /// Starts joining a game from the client's start: the start flow goes on into the game
        /// once the loading screen's blocking panel is gone. The promise is the flow's; it is
        /// rejected when the flow cannot get there.
        /// </summary>
        public static RSG.IPromise StartGame()
        {
            try
            {
                StartClientState();
                var flow = SYSALIN.Game.LocalGame.Instance.GameObject.GetComponent<Code.Client.Game.GameLoopStateMachine.GSContext>().Controller.currentPromise;
                LoadingUI.Instance.HideBlockingPanel().Done(flow.Resolve, flow.Reject);
                return flow;
            }
            catch (System.Exception e)
            {
                return RSG.Promise.Rejected(e);
            }
        }
    }
}
