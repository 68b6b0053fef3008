using Photon.Pun;
using SYSALIN.Client;
using SYSALIN.GameLoopStateMachine;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// The game as the local game loop's in-game state, and the ways the menus start, resume,
    /// leave and quit it.
    /// </summary>
    public partial class Game : IState
    {
        /// <summary>
        /// Debug builds: join a lobby game by themselves once connected.
        /// </summary>
        public bool debugAutoStartLobby;

        public bool localPlayerInClonetube;

        public bool InTutorial { get; private set; }

        public bool IsSingleplayer { get; private set; }

        public bool IsCurrentState { get; private set; }

        /// <summary>
        /// Starts a game alone, in Photon's offline mode.
        /// </summary>
        public void BeginSingleplayerMode()
        {
            InTutorial = false;
            StartOffline();
        }

        /// <summary>
        /// Starts the tutorial, a singleplayer game.
        /// </summary>
        public void MoveToTutorial()
        {
            InTutorial = true;
            StartOffline();
        }

        private void StartOffline()
        {
            IsSingleplayer = true;
            PhotonNetwork.OfflineMode = true;
            PhotonNetwork.CreateRoom(null);
            GameLoopState.Begin().SetState(this);
        }

        /// <summary>
        /// Back to the state before the current one (closing the escape menu).
        /// </summary>
        public void RequestResumeLastState()
        {
            GameLoopState.Instance?.ResumeLastState();
        }

        /// <summary>
        /// In a multiplayer room, back to the ship; otherwise the game ends and the title shows.
        /// </summary>
        public void ResetToShipOrTitle()
        {
            if (GameLoopState.Instance != null && PhotonNetwork.InRoom && !PhotonNetwork.OfflineMode)
            {
                GameLoopState.Instance.SetState(ShipState.Instance);
                return;
            }

            IsSingleplayer = false;
            InTutorial = false;
            GameLoopState.End();
        }

        public void QuitGame()
        {
            Application.Quit();
        }

        /// <summary>
        /// Seconds spent in the game state since it was last entered, as of its last update.
        /// </summary>
        public float TimeInState { get; private set; }

        public void OnEnter(IState previousState)
        {
            IsCurrentState = true;
            TimeInState = 0f;
        }

        public void OnExit(IState nextState)
        {
            IsCurrentState = false;
        }

        public void OnInit()
        {
            IsCurrentState = false;
        }

        public void UpdateState()
        {
            if (IsCurrentState)
                TimeInState += Time.deltaTime;
        }

        public Flow GetFlowPhase() => Flow.Game;
    }
}
