/*
 * Keeps the lists of active and ended missions and advances them each frame. It drives mission
 * start and end through Photon RPCs. StartMission starts the StartMissionDelayed coroutine, which
 * activates a mission's first behaviour and routes every state's PhaseChanged into
 * UpdateBehaviourState. UpdateBehaviourState runs behaviours and sets scenario waypoints. For a
 * finishing phase it broadcasts the buffered EndMission RPC. EndMissionDelayed then ends the
 * mission and moves it from activeMissions to endedMissions. Update polls CheckCompletionState and
 * UpdateFeedback on every behaviour whose phase is Active.
 */
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using SYSALIN.Network;
using Opsive.Shared.Events;
using PlayFab;
using Photon.Pun;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Profiling;

namespace SYSALIN.Game.Missions
{
    public partial class MissionManager : MonoBehaviourPun, IPunObservable
    {
        /// <summary>
        /// Missions in progress. Entries are added in StartMissionDelayed and removed only in
        /// EndMissionDelayed.
        /// </summary>
        public List<Mission> activeMissions;
        /// <summary>
        /// Missions that have ended, appended in the order they finish. Nothing here ever removes
        /// them.
        /// </summary>
        public List<Mission> endedMissions;

        public List<Mission> ActiveMissions { get => activeMissions; }

        /// <summary>
        /// Assigned in Awake, so the most recently awakened manager becomes the shared instance.
        /// </summary>
        public static MissionManager Instance { get; set; }

        public void Awake()
        {
            activeMissions = new List<Mission>();
            endedMissions = new List<Mission>();
            Instance = this;
        }

        /// <summary>
        /// Completion checks run only once an active sector is both active and loaded and the Unity
        /// load has completed. Feedback updates run every frame regardless. A mission ended from
        /// inside these loops leaves activeMissions only after EndMissionDelayed's end-of-frame
        /// wait.
        /// </summary>
        public void Update()
        {
            bool sceneLoaded = false;

            foreach (GameSessionSector sector in SectorManager.ActiveSectors)
            {
                if (sector.IsActive && sector.IsLoaded)
                {
                    sceneLoaded = true;
                }
            }

            if (sceneLoaded && GameController.Instance.LoadUnityCompleted)
            {
                for (int i = 0; i < activeMissions.Count; i++)
                {
                    Mission mission = activeMissions[i];

                    for (int j = 0; j < mission.behaviourState.Length; j++)
                    {
                        if (mission.GetBehaviourState(j) == MissionPhase.Active)
                        {
                            using Step step = ProfilerHelper.DeepProfileBegin(FlagBasedProp.I.useMissionInfo, mission.GetBehaviour(j).GetType().Name);
                            mission.GetBehaviour(j).CheckCompletionState();
                        }
                    }
                }
            }

            for (int i = 0; i < activeMissions.Count; i++)
            {
                for (int j = 0; j < activeMissions[i].behaviourState.Length; j++)
                {
                    if (activeMissions[i].GetBehaviourState(j) == MissionPhase.Active)
                    {
                        using Step step = ProfilerHelper.DeepProfileBegin(FlagBasedProp.I.useMissionInfo, activeMissions[i].GetBehaviour(j).GetType().Name);
                        activeMissions[i].GetBehaviour(j).UpdateFeedback();
                    }
                }
            }
        }

        /// <summary>
        /// Moves every state of every active mission to End. A subscribed state that was not
        /// already at End raises PhaseChanged and so passes through UpdateBehaviourState.
        /// </summary>
        public void OnDestroy()
        {
            for (int i = 0; i < activeMissions.Count; i++)
            {
                for (int j = 0; j < activeMissions[i].behaviourState.Length; j++)
                {
                    activeMissions[i].behaviourState[j].SetPhase(MissionPhase.End);
                }
            }
        }

        /// <summary>
        /// The subscriber in StartMissionDelayed picks missionResult: Failed when the phase has the
        /// Failed flag, otherwise Completed. The early return compares the whole objective mask for
        /// equality with OutOfBounds, so a mask that combines OutOfBounds with other flags still
        /// gets through.
        /// </summary>
        public void UpdateBehaviourState(Mission mission, MissionBehaviourState behaviourState, MissionResult missionResult)
        {
            if ((MissionResultFlags)GameController.Instance.GameSession.State.ObjectiveStateMask == MissionResultFlags.OutOfBounds)
                return;

            switch (behaviourState.Phase)
            {
                case MissionPhase.Inactive:
                    // Run Step /w Profiler
                    using (Step step = ProfilerHelper.DeepProfileBegin(FlagBasedProp.I.useMissionInfo, mission.GetBehaviour(behaviourState.Index).GetType().Name))
                    {
                        mission.GetBehaviour(behaviourState.Index).Run();
                    }

                    // The waypoint is updated only when the behaviour is itself a Scenario and its
                    // phase differs from its setsCompletionState, and also the mission is a
                    // Scenario. ActiveWaypoint becomes the behaviour's waypoint when the phase is
                    // Completed and default otherwise.
                    if (mission.GetBehaviour(behaviourState.Index) is Scenario scenario && mission.GetBehaviourState(behaviourState.Index) != scenario.setsCompletionState)
                    {
                        if (mission is Scenario)
                            scenario.ActiveWaypoint = mission.GetBehaviourState(behaviourState.Index) == MissionPhase.Completed ? scenario.FindWaypoint(behaviourState.Behaviour) : default;
                    }

                    break;
                case MissionPhase.Active:
                    // Stamps the activation time that the Timeout branch below measures against.
                    mission.behaviourState[behaviourState.Index]._timeSetActive = UnityEngine.Time.time;
                    if (mission.GetBehaviour(behaviourState.Index) is Scenario scenario1 && mission.GetBehaviourState(behaviourState.Index) != scenario1.setsCompletionState)
                    {
                        if (mission is Scenario)
                            scenario1.ActiveWaypoint = mission.GetBehaviourState(behaviourState.Index) == MissionPhase.Completed ? scenario1.FindWaypoint(behaviourState.Behaviour) : default;
                    }

                    break;
                default:
                    // The threshold here is 30 seconds, inclusive, and applies only to Scenario
                    // missions. For example, Active at 10 s and Timeout at 40 s gives 30 >= 30, so
                    // the nag is sent.
                    if (behaviourState.Phase.HasFlag(MissionPhase.Timeout))
                    {
                        if(mission is Scenario)
                        {
                            if ((UnityEngine.Time.time - mission.behaviourState[behaviourState.Index]._timeSetActive) >= 30)
                            {
                                AnalyticsAPIManager.SendFabricatorNagTrigger("Mission-Timeout");
                            }
                        }
                    }

                    // Every phase other than Inactive, Active and None ends the mission.
                    // AllBuffered also replays the end to clients that join later.
                    if (behaviourState.Phase != MissionPhase.None)
                    {
                        MissionResult result = missionResult;
                        photonView.RPC("EndMission", RpcTarget.AllBuffered, new object[2] { mission.Id, result });
                    }

                    break;
            }
        }

        /// <summary>
        /// A null lookup result means the id is in neither list.
        /// </summary>
        public bool IsMissionActive(int missionId) => GetActiveMission(missionId) != default;

        public bool IsMissionEnded(int missionId) => GetEndedMission(missionId) != default;

        public Mission GetActiveMission(int missionId)
        {
            return this.activeMissions.Find(x => x.Id == missionId);
        }

        public Mission GetEndedMission(int missionId)
        {
            return this.endedMissions.Find(x => x.Id == missionId);
        }

        [PunRPC]
        public void StartMission(int missionId)
        {
            // An already active mission with this id is reused before the data containers are
            // searched. If neither lookup finds one, the coroutine receives null and exits at
            // once.
            StartCoroutine(StartMissionDelayed(GetActiveMission(missionId) ?? MissionDataCreator.FindContainer(missionId)?.missions.Find(x => x != null && x.Id == missionId)));
        }

        [PunRPC]
        public void EndMission(int missionId, MissionResult result)
        {
            // Unity's overloaded equality reports a destroyed component as null, so an RPC
            // arriving after destruction starts no coroutine.
            if (this == null)
                return;

            StartCoroutine(EndMissionDelayed(GetActiveMission(missionId), result));
        }

        [PunRPC]
        public void SendInteractionEvent(string interactionEvent)
        {
            // Relays the event name to every client, including this one, through
            // NotifyInteractionEvent.
            photonView.RPC("NotifyInteractionEvent", RpcTarget.All, new object[1] { interactionEvent });
        }

        [PunRPC]
        public void NotifyMissionStarted(int missionId)
        {
        }

        public IEnumerator StartMissionDelayed(Mission mission)
        {
            if (mission == null)
                yield break;

            // Waits until the end of the frame before touching activeMissions, so the list doesn't
            // change while Update is iterating it.
            yield return new WaitForEndOfFrame();

            // The Contains check stops a repeated StartMission from adding a second entry.
            if (!activeMissions.Contains(mission))
                activeMissions.Add(mission);

            NotifyMissionStarted(mission.Id);

            // A mission already under way (its first state has left Inactive) is not run twice.
            if (mission.BehaviourStates.Count == 0 || mission.GetBehaviourState(0) != MissionPhase.Inactive)
                yield break;

            // Handlers are attached before the first SetPhase, so the transition to Active already
            // reaches UpdateBehaviourState and stamps its time.
            foreach (var state in mission.BehaviourStates)
            {
                state.PhaseChanged += changed => UpdateBehaviourState(mission, changed, changed.Phase.HasFlag(MissionPhase.Failed) ? MissionResult.Failed : MissionResult.Completed);
            }

            var first = mission.BehaviourStates[0];
            // The first behaviour is set to Active before it runs. That order lets the phase
            // handler stamp the activation time first.
            first.SetPhase(MissionPhase.Active);
            first.Behaviour.Run(mission, first);
        }

        [PunRPC]
        public void NotifyMissionEnded(int missionId, MissionResult result)
        {
        }

        public IEnumerator EndMissionDelayed(Mission mission, MissionResult result)
        {
            yield return new WaitForEndOfFrame();
            // A null mission, or one already moved out of activeMissions, is ignored. A duplicate
            // EndMission RPC therefore ends a mission only once.
            if (mission == null || !activeMissions.Contains(mission))
                yield break;

            // The mission ends before it moves lists, so during End it is still counted as active.
            mission.End(result);

            NotifyMissionEnded(mission.Id, result);

            endedMissions.Add(mission);
            activeMissions.Remove(mission);
        }

        [PunRPC]
        public void NotifyBehaviourPhaseChanged(int missionId, int behaviourIdx, MissionPhase phase)
        {
        }

        [PunRPC]
        public void NotifyInteractionEvent(string interactionEvent)
        {
            // The event name is passed as both the event to dispatch and its argument.
            GameEventDispatcher.Dispatch(interactionEvent, interactionEvent);
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        }
    }
}
