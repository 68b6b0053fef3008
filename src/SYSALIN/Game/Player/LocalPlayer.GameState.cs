using SYSALIN.GameLoopStateMachine;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// Asks the local game loop to put the player in the state (the game, respawned); ignored
        /// on the title screen, where no loop runs.
        /// </summary>
        public void RequestGameState(IState state)
        {
            GameLoopState.Instance?.SetState(state);
        }
    }
}
