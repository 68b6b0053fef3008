using SYSALIN.Client;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using UnityEngine;

namespace SYSALIN.Game.Animation
{
    /// <summary>
    /// Loads the game state a menu button asks for; the tally screen's Finish button goes back to the lobby with it.
    /// </summary>
    public static class Animation
    {
        /// <summary>
        /// ToLobby ends what is left of the finished game and moves the game loop to the captain's lobby.
        /// </summary>
        public static void LoadGame(MenuGameState state)
        {
            switch (state)
            {
                case MenuGameState.ToLobby:
                    Debug.Log("Loading the lobby from the tally screen.");
                    ClientState.TryEndCurrentGame();
                    GameManager.Instance.CurrentGame?.ReturnPreservedGameSessionData();
                    GameStateMachine.Current.TransitionTo<GameStateCaptainLobby>();
                    break;
            }
        }
    }
}
