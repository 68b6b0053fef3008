/*
 * Closes out a finished game. On entry it hooks SceneManager.sceneLoaded. The next scene load ends
 * the current game and marks the local player as not playing. Half a second later it restores
 * preserved session data, starts the client state and destroys the network container. Exiting
 * unhooks the handler and marks the player as playing again.
 */
using SYSALIN.Input;
using SYSALIN.Client;
using SYSALIN.Ship.Modules;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Character;
using RSG;
using ResourceAssets;
using UnityEngine.Animations;
using UnityEngine.SceneManagement;
using Photon.Pun;
using Code.UI;
using SYSALIN.Ship.Repair;
using SYSALIN.Input;
using SYSALIN.Client;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;

using UnityEngine;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    /// <summary>
    /// Describes the ending session state.
    /// </summary>
    public class GSEndTallyScreen : GSBase
    {
        public override void UpdateState()
        {
        }

        public override void OnEnter(IState previousState)
        {
            base.OnEnter(previousState);
            Debug.Log("Entering Tally Screen Stage");
            SceneManager.sceneLoaded -= OnSceneLoaded;
            // Subscribing during GSEndSession's own sceneLoaded handler does not fire this handler
            // for that same load, since a delegate invocation uses the list taken when it started.
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            ClientState.TryEndCurrentGame();

            ClientState.LocalPlayer.Stats.IsPlaying.Value = false;

            StartCoroutine(CoroutineHelper.RunAfterDelay(LeaveTallyScreen, 0.5f));
        }

        public void LeaveTallyScreen()
        {
            GameManager.Instance.CurrentGame?.ReturnPreservedGameSessionData();
            GameState.StartClientState();
            NetRunner.Instance.DestroyContainer();
        }

        public override void OnExit(IState nextState)
        {
            base.OnExit(nextState);
            SceneManager.sceneLoaded -= OnSceneLoaded;
            ClientState.LocalPlayerStats.IsPlaying.Value = true;
            Debug.Log("#PLAYER# Exiting endGame tally screen.");
        }

        public override Flow GetFlowPhase()
        {
            return Flow.None;
        }
    }
}
