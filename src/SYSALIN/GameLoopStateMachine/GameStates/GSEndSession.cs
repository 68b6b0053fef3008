/*
 * Ends a play session. On entry it marks the local player as no longer playing, sends the
 * game-completed analytics event and applies a quest-based skin reward. Once the session's
 * TallyScreenLoading promise resolves, it loads the tally scene. LoadTallyScreen resolves that
 * promise, and the next scene load, once hooked, moves the machine to GSEndTallyScreen. Results
 * must be set before entry (SetResults does it), since OnEnter reads it at once.
 */
using System;
using SYSALIN.Input;
using SYSALIN.Client;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using Newtonsoft.Json;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Items;
using ResourceAssets;
using TMPro;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
using EventHandler = Opsive.Shared.Events.EventHandler;
using User = PlatformAbstractionLayer.User;
using UnityEngine;
using RSG;
using UnityEngine.Localization.Settings;
using Random = UnityEngine.Random;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Repair;
using PlayFab;
using UnityEngine.Localization;
using UnityEngine.Localization.Tables;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    /// <summary>
    /// Describes the ending session state.
    /// </summary>
    public class GSEndSession : GSBase, IShowCursorSource
    {
        /// <summary>
        /// Counts up from minus TimeShowingScoreboard while negative; LoadTallyScreen sets it to
        /// exactly zero.
        /// </summary>
        public float _timeShowingDialog;

        [NonSerialized] public GameResults Results;

        /// <summary>
        /// The tally screen's scene, loaded once the session's tally screen is to be loaded.
        /// </summary>
        [SerializeField] public SceneLoaderDefinition tallyScene;

        public override void OnEnter(IState previousState)
        {
            base.OnEnter(previousState);
            Gameplay.Hub.HubQuestManager.OnSessionComplete.Invoke();
            EndReason endReason = Results.EndReason;

            //If we DC'd, just end the session
            if (endReason == EndReason.DIED_AFTER_DC)
            {
                GameStateMachine.Instance.ChangeState<GSEndTallyScreen>();
                return;
            }

            Debug.Log("Entering " + GetType().Name);
            _timeShowingDialog = -Configurations.TimeShowingScoreboard;
            if (ClientState.LocalPlayerStats != null)
            {
                ClientState.LocalPlayerStats.IsPlaying.Value = false;
                // Removing before adding keeps a single subscription when the state is entered
                // again. The handler reacts to any scene load, not only the tally scene, and it is
                // hooked only when the local player has stats.
                UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
                UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
            }
            
            SendAnalytics();
            ApplyQuestBasedRewards(Results);
            // The tally scene loads only after TallyScreenLoading resolves, which LoadTallyScreen
            // does.
            ClientState.GameSession.TallyScreenLoading.Then(_ => LoadScene(tallyScene));
        }

        public override void OnExit(IState nextState)
        {
            base.OnExit(nextState);
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        public void SetResults(GameResults gameResults)
        {
            Results = gameResults;
        }

        public void SendAnalytics()
        {
            Results.AddFriendSquad(Results.FriendSquad);
            DataAnalyticsManager.SendGameCompletedEvent(ClientState.GameSession, ClientState.GetCurrentRoom(), Results);
        }

        public void ApplyQuestBasedRewards(GameResults results)
        {
            Tuple<bool, Item> rewards = SkinManager.Instance.GetSkinBasedOnQuestCompletion(results);

            // A reward is kept only when a tuple comes back and its first item is true; the second
            // item then becomes the session's QuestBasedReward.
            if (rewards != null && rewards.Item1)
            {
                SkinManager.Instance.SaveSkinRewardStatus(true);

                ClientState.GameSession.QuestBasedReward = rewards.Item2;
            }
        }

        public void LoadTallyScreen()
        {
            _timeShowingDialog = 0.0f;
            ClientState.GameSession.TallyScreenLoading.Resolve(true);
        }

        public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            GameStateMachine.Instance.ChangeState<GSEndTallyScreen>();
        }

        public override void UpdateState()
        {
            //Wait for a bit before showing the dialog
            if (_timeShowingDialog < 0.0f)
            {
                _timeShowingDialog += Time.deltaTime;
            }

            // Exact zero is reached when LoadTallyScreen resets the timer. Adding deltaTime then
            // moves it past zero, so the log runs once per reset.
            if (_timeShowingDialog == 0.0f)
            {
                Debug.Log("Showing Results Dialog");
                _timeShowingDialog += Time.deltaTime;
            }
        }

        public override Flow GetFlowPhase()
        {
            return Flow.None;
        }
    }
}
