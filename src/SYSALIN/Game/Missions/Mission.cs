/*
 * Runs a mission as a list of behaviour states, each grouping the behaviours active in one phase.
 * StartMission subscribes to every state's phase start and end, announces the start and schedules
 * a delayed start on the MissionManager. After any phase change in which every state has run,
 * OnBehaviourStatePhaseChanged asks the scenario's mission manager to end this mission as
 * Completed. EndMission ends every state, and TearDown unsubscribes and disposes them.
 * GetMissionResult folds the states' outcomes into one winner, and WriteData and ReadData stream
 * the states in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.UserData;
using SYSALIN.Game.Scenarios;
using SYSALIN.Network;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    public partial class Mission : IQuestLogic, IPunSplitSerialize
    {
        public int Id;
        public readonly DefaultableLocalizedString MissionName;
        public readonly Sprite Icon;

        public readonly List<MissionBehaviourState> BehaviourStates;
        public readonly MissionData MyMissionData;

        public IScenario ScenarioOwner { get; set; }

        /// <summary>
        /// The mission's data asset.
        /// </summary>
        public MissionData Asset => MyMissionData;

        /// <summary>
        /// Raised when any mission starts, and when it ends.
        /// </summary>
        public static event Action<Mission> OnMissionStart;
        public static event Action<Mission> OnMissionEnd;

        /// <summary>
        /// Updates every behaviour of each state currently in phase; this method does not check
        /// ShouldAutoUpdate itself.
        /// </summary>
        public void UpdateAutoUpdateBehaviours()
        {
            foreach (var missionBehaviourState in BehaviourStates)
            {
                if (missionBehaviourState.InPhase)
                {
                    missionBehaviourState.Behaviours.ForEach(b => b.UpdateState());
                }
            }
        }

        public void StartMission()
        {
            // TearDown must unsubscribe, or later phase changes still reach this mission.
            foreach (var state in BehaviourStates)
            {
                // One handler serves both events, so a second StartMission without TearDown in
                // between makes each phase change run it twice.
                state.OnPhaseStarted += OnBehaviourStatePhaseChanged;
                state.OnPhaseEnded += OnBehaviourStatePhaseChanged;
            }
            OnMissionStart?.Invoke(this);
            MissionManager.Instance?.StartCoroutine(MissionManager.Instance.StartMissionDelayed(this));
        }

        public void EndMission(MissionResult result)
        {
            foreach (var state in BehaviourStates)
            {
                // States are ended before the end notifications fire, so listeners see them
                // already ended.
                state.End(result);
            }
            OnMissionEnd?.Invoke(this);
            missionEnded?.Invoke(result);
        }

        public void TearDown()
        {
            foreach (var state in BehaviourStates)
            {
                state.OnPhaseStarted -= OnBehaviourStatePhaseChanged;
                state.OnPhaseEnded -= OnBehaviourStatePhaseChanged;
                state.Dispose();
            }
        }

        public void OnBehaviourStatePhaseChanged(MissionBehaviourState behaviourState)
        {
            missionStateChange?.Invoke(behaviourState);
            // Once all behaviours are complete, end the mission
            if (BehaviourStates.All(b => b.HasRun))
            {
                // ScenarioOwner may be null, in which case nothing ends the mission here.
                ScenarioOwner?.GetState<CGScenarioState>().GetMissionManager().EndMission(Id, MissionResult.Completed);
            }
        }

        /// <summary>
        /// Each state yields a local winner: any behaviour whose state has not Ended makes it Draw,
        /// and otherwise a higher QuestResult replaces the current one while an equal one makes it
        /// Draw. Across states, None is skipped, and Draw is ignored once a non-default result
        /// exists. A Success already held is kept against anything else. For example, Failure then
        /// Success gives Success, and Success then Draw gives Success.
        /// </summary>
        public MissionOutcome GetMissionResult()
        {
            MissionOutcome finalResult = default;
            foreach (var missionBehaviourState in BehaviourStates)
            {
                MissionOutcome localResult = default;
                bool prematureExitWithNoResult = false;
                foreach (var behaviour in missionBehaviourState.Behaviours)
                {
                    if (behaviour.OwnerBehaviourState.MissionPhase != MissionPhase.Ended)
                    {
                        prematureExitWithNoResult = true;
                        break;
                    }

                    // Republic supercedes Trianon supercedes Regressor. 
                    if (behaviour.OwnerBehaviourState.CompletionState > localResult.Winner)
                    {
                        localResult = new MissionOutcome {
                            Winner = behaviour.OwnerBehaviourState.CompletionState
                        };
                    }
                    else if(behaviour.OwnerBehaviourState.CompletionState == localResult.Winner)
                    {
                        // If more than one behaviour has the same completion state
                        // then this is a draw. Also consider this a draw if we
                        // left the behaviour in a non-terminal state.

                        localResult = new MissionOutcome {
                            Winner = QuestResult.Draw
                        };
                    }
                }

                if (prematureExitWithNoResult)
                {
                    localResult = new MissionOutcome {
                        Winner = QuestResult.Draw
                    };
                }

                if (localResult.Winner == QuestResult.None)
                {
                    continue;
                }

                // If the scenario was interrupted early, consider other results more important.
                if (localResult.Winner == QuestResult.Draw
                    && finalResult.Winner != default)
                {
                    continue;
                }

                // If both republic and trianon won, prefer the republic win.
                if (finalResult.Winner == QuestResult.Success
                    && localResult.Winner != QuestResult.Success)
                {
                    continue;
                }
                
                finalResult = localResult;
            }

            return finalResult;
        }

        public override string ToString()
        {
            // Gives the mission name's translation key and the ID joined by a colon.
            return $"{MissionName.TranslationKey}:{Id.ToString()}";
        }

        public void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            // States are written in list order, and ReadData reads them in the same order, so both
            // ends need the same states in the same order.
            foreach(var state in BehaviourStates)
            {
                state.WriteData(stream, info);
            }
        }

        public void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            foreach(var state in BehaviourStates)
            {
                state.ReadData(stream, info);
            }
        }
    }
}
