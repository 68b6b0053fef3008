using Photon.Pun;

namespace SYSALIN.GameLoopStateMachine
{
    /// <summary>
    /// The game loop state on this client: who is told when it changes, and whether the client is
    /// connected to Photon.
    /// </summary>
    public class LocalGameState
    {
        private static LocalGameState s_Instance;

        public static LocalGameState Instance => s_Instance ??= new LocalGameState();

        public static bool IsPhotonConnected => PhotonNetwork.IsConnected;

        /// <summary>
        /// Told the old and new state each time the game state machine changes state.
        /// </summary>
        public event AbstractStateMachine<GameStateMachine>.GameStateHandler OnLocalGameStateChanged
        {
            add
            {
                var machine = GameStateMachine.Instance;
                if (machine != null) machine.OnStateChanged += value;
            }
            remove
            {
                var machine = GameStateMachine._instance;
                if (machine != null) machine.OnStateChanged -= value;
            }
        }
    }
}
