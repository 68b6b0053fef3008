/*
 * Moves the client into the game: after the base scene handling on entry, it logs and calls
 * ClientState.TransitionIntoGame, and it does nothing per frame.
 */
using SYSALIN.Client;
using Code.UI;
using Debug = UnityEngine.Debug;
using UnityEngine.SceneManagement;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    public class GSLoadingGame : GSBase
    {
        public override void OnEnter(IState previousState)
        {
            base.OnEnter(previousState);

            CgDebug.Log("Loading new state into game.");

            ClientState.TransitionIntoGame();
        }

        public override void OnExit(IState nextState)
        {
            base.OnExit(nextState);
        }

        public override void UpdateState()
        {
        }

        public override Flow GetFlowPhase()
        {
            return Flow.Game;
        }
    }
}
