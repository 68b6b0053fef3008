/*
 * Runs an active round. Entering starts the level, then resumes a saved game, begins a new one,
 * or, after TransitionTo, keeps the carried-over session. In every case it registers OnGameEnded
 * for the game-state record event. OnGameEnded turns the reported outcome into a GameResults and a
 * session result and calls ClientState.InitiateTallyScreen. TransitionTo ends the current game,
 * sets inTransition, initiates the next session and re-enters this state when its promise
 * resolves; inTransition is how OnEnter tells that path apart, and OnEnter clears it.
 */
using System;
using System.Linq;
using SYSALIN.Input;
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using SYSALIN.UI;
using Code.UI;
using FMODUnity;
using PlayFab;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
using GameplaySettings = SYSALIN.Game.GameplaySettings;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using Opsive.Shared.Utility;
using UnityEngine.Serialization;
using EventHandler = Opsive.Shared.Events.EventHandler;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    /// <summary>
    /// Describes the in ingame state.
    /// </summary>

    public class GSIngame : GSBase, IShowCursorSource, RoundActiveState
    {
        // A hack until we can add another level of nested state machines for in-game 
        public bool inTransition = false;

        public override void OnEnter(IState previous)
        {
            base.OnEnter(previous);
            LevelManager.Instance.StartLevel();

            // inTransition is true only when TransitionTo set it. Any other entry picks between a
            // save and a new game.
            if(!inTransition) // Not returning from the tally screen
            {
                // A save found for ClientState.SaveGUID is restored and its room node loaded; with
                // none, a new game is started.
                var existingSave = SaveState.GetSave(ClientState.SaveGUID);
                if(existingSave != null)            // If we're loading from a save
                {
                    CgDebug.Log("Loading existing save into game state");
                    ClientState.TransitionIntoGame(existingSave);
                    RoomManager.Instance.LoadNode(existingSave.RoomIndex);

                }
                else                                // if we're starting a new game
                {
                    CgDebug.Log("Loading new game state");
                    ClientState.InitiateNewGame();
                }
            }
            else // returning from tally screen, do nothing, preserved session will have carried over from tally screen.
            {
                DialogSystem.Instance.ResetAllDialog();
                StartCoroutine(DialogSystem.Instance.HideExternalDialog());
                inTransition = false;
            }

            // Registered on every entry and removed in both OnExit and OnDestroy, so the handler
            // is not left behind when the state is left or destroyed.
            EventHandler.RegisterEvent<ClientGameState>(GameplaySettings.Instance.EVENTGROUPRECORDCHANGED, OnGameEnded);

            DataAnalyticsManager.SendGameStartedEvent(ClientState.GameSession);
            
            // The session and its trackers are both null-checked, so sessions without a horn
            // logger or hull tracker skip those steps.
            if (ClientState.GameSession != null && ClientState.GameSession.HornEventLogger != null)
            {
                CgDebug.Log($"Found horn event logger:" +
                            $" signals={ClientState.GameSession.HornEventLogger.SignalReceiptToHornTimes.Count}" +
                            $" ",GameControl.Instance.gameObject,"BAH");
                ClientState.GameSession.HornEventLogger.StartTrackingAll();
            }
            
            if(ClientState.GameSession != null && ClientState.GameSession.HullUsageTracker != null) {
                ClientState.GameSession.HullUsageTracker.StartTimer();
            }

            NetRunner.Configuration.LateAssignPlayerAssets(ClientState.LocalPlayer);

            // Apply modifiers to local character
            DataCharacterController controller = ClientState.LocalPlayer.Inventory.GetComponent<DataCharacterController>();
            StatusManager.Instance.ApplyStatusEffectModifiers(controller);

            if (ClientState.LocalPlayerStats != null)
            {
                ClientState.LocalPlayerStats.IsPlaying.Value = true;
            }
            else
            {
                ClientState.OnLocalPlayerAdded += () =>
                {
                    ClientState.LocalPlayerStats.IsPlaying.Value = true;
                };
            }
            ClientState.LocalPlayer.SetLoadingScreen();
            ClientState.LocalPlayer.Initiate.Then(OverwatchLoadingUI.Instance.OnPlayerSpawnInfoReceived);

            // A layerCount above 8 means index 8 exists, so its weight can be set to 1, which
            // fully applies that layer.
            if (ClientState.LocalPlayer.Animator.layerCount > 8)
            {
                ClientState.LocalPlayer.Animator.SetLayerWeight(8, 1.0f); // Level11Preset
                FindObjectOfType<AnimatorSync>()?.AddNetParams("Ins_Activated");
            }
        }

        public override void OnExit(IState next)
        {
            base.OnExit(next);
            EventHandler.UnregisterEvent<ClientGameState>(GameplaySettings.Instance.EVENTGROUPRECORDCHANGED,
                OnGameEnded);
        }

        public void OnDestroy()
        {
            EventHandler.UnregisterEvent<ClientGameState>(GameplaySettings.Instance.EVENTGROUPRECORDCHANGED, OnGameEnded);
        }
        
        public void EnableCursorControl()
        {
            CursorUtility.ShowCursor(this, true);
        }

        public void DisableCursorControl()
        {
            CursorUtility.ShowCursor(this, false);
        }

        public void OnGameEnded(ClientGameState state)
        {
            GameEvents.GameEnding();
            ClientGameState successOrFailState;
            EndReason endReason;

            // Only Success counts as a win, and only a win stops the hull usage timer. Every other
            // state is recorded as Failure with SHIP_DESTROYED.
            if (state.Equals(ClientGameState.Success))
            {
                successOrFailState = ClientGameState.Success;
                // A won game ends with CAPTAIN_KILLED when the session's encounter is completed,
                // otherwise with ALL_DEAD.
                endReason = ClientState.GameSession.EncounterCompleted() ? EndReason.CAPTAIN_KILLED : EndReason.ALL_DEAD;

                if(ClientState.GameSession != null && ClientState.GameSession.HullUsageTracker != null) {
                    ClientState.GameSession.HullUsageTracker.StopTimer();
                }
            }
            else
            {
                successOrFailState = ClientGameState.Failure;
                endReason = EndReason.SHIP_DESTROYED;
            }

            float gameTime = (ClientState.ServerTimeMs - ClientState.GameSession.SessionStartTime);
            // The time difference is divided by 60000, the milliseconds in a minute, and rounded
            // up: 90000 gives 1.5 and so 2 minutes, 60000 gives exactly 1, and 0 gives 0.
            int minutesSurvived =  Mathf.CeilToInt(gameTime / 60000f);

            GameResults gameResults = new GameResults(ClientState.GetCurrentRoom(), ClientState.ChaosState,
                minutesSurvived, ClientState.GameSession.ChaosLevel, gameTime, endReason,
                ClientState.LocalPlayer, ClientState.GetAllPlayers());


            ClientState.GameSession.SuccessOrFailState = successOrFailState;
            // GameSessionGameResult is a ScriptableObject, so it is made with CreateInstance and
            // filled by Construct rather than by a constructor.
            var gameSessionGameResult = ScriptableObject.CreateInstance<GameSessionGameResult>();
            gameSessionGameResult.Construct(ClientState.GameSession, gameResults);
            ClientState.GameSession.Results = gameSessionGameResult;

            gameResults.AddGameSession(ClientState.GameSession);

            CgDebug.Log("Loading tally scene", ClientState.GetEntityView(ClientState.LocalGKID), "OSES");

            ClientState.InitiateTallyScreen();
        }

        public override void UpdateState()
        {
        }

        public override Flow GetFlowPhase()
        {
            return Flow.Game;
        }


        public void TransitionTo(GameSession gameSession, PreservedGameSession preservedGameSession = null)
        {
            // Set before anything else so the OnEnter reached from the promise below keeps the
            // carried-over session instead of loading a save or starting a new game.
            inTransition = true;
            ClientState.TryEndCurrentGame();

            CameraViewController.Instance.SetManagedFirstPerson();
            // The two messages go to the local player's object in this order, both before the new
            // session is initiated.
            GameState.Send(ClientState.LocalPlayer.gameObject, "PREPARE_GAME_DATA");
            GameState.Send(ClientState.LocalPlayer.gameObject, "COMMIT_GAME_DATA");
            var promise = gameSession.Initiate(preservedGameSession);
            // Runs once the session's Initiate promise resolves. The room node is 0 when a
            // generator is configured and otherwise NextRoomIndex - 1 (NextRoomIndex 3 loads node
            // 2). The preserved state is restored only when one was passed.
            promise.Then(() =>
            {
                ClientState.InitiateGameSession(gameSession);
                gameSession.SetMutatorEffectsActive(true);

                // Temp fix waiting for revamped dungeon restore/exit system
                RoomManager.Instance.LoadNode(Configurations.Instance.generator != null ? 0 : gameSession.NextRoomIndex - 1, preservedGameSession != null ? preservedGameSession.RestoreState : null);

                PlayerStatsComponent paramStatsComponent = ClientState.LocalPlayerStats;
                if (paramStatsComponent != null)
                {
                    RepairTrackingManager.ResetRepairCardsRepaired(paramStatsComponent.RepairTrackingTotal.Value);
                    RepairTrackingManager.ResetRepairsToFinish(false);
                }


                // Re-entering GSIngame runs the full ChangeState sequence: OnExit on the current
                // state, then OnEnter, which sees inTransition and clears it.
                GameStateMachine.Instance.ChangeState<GSIngame>();
            });
        }
    }
}
