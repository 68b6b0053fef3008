using System;
using System.Linq;
using Client.Player.Interactions;
using SYSALIN.Game.Missions;
using SYSALIN.Galaxy;
using SYSALIN.Space;
using FMODUnity;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Drives a mission's state (accept, decline, succeed or fail) from a scenario event. Each
    /// change only applies from the expected current state.
    /// </summary>
    [Serializable]
    public class MissionAction : AbstractScenarioClassifierAction, IDynamicScenarioLogic
    {
        /// <summary>
        /// data is serialized; the Mission itself is not serialized and is rebuilt from data in
        /// LoadDynamicContent.
        /// </summary>
        public MissionData data;
        public MissionResult Action;
        public bool ignoreErrorIfMissionIsNotAccepted;
        [NonSerialized]
        public Mission mission;

        /// <summary>
        /// Editor-side constructor. It warns when the requested result is the opposite of the
        /// mission's, and stores a data index when the mission belongs to a container.
        /// </summary>
        public MissionAction(Mission mission, MissionResult action)
        {
            Action = action;
            if (mission == null)
            {
                Debug.LogError("No mission set to MissionAction");
                return;
            }

            if (mission.IsOppositeResult(action))
            {
                if (action == MissionResult.Accepted)
                    Debug.LogWarning("A MissionAction with MissionResult.Accepted is used while the mission has already been accepted. " +
                                     "This action's operation has been changed to Declined.");
                else
                    Debug.LogWarning("A MissionAction with MissionResult.Declined is used while the mission has already been declined. " +
                                     "This action's operation has been changed to Accepted.");
            }

            MissionDataCreator.MissionCreationData? missionData = MissionData.GetIndexFromMissionAsset(mission);
            if (missionData.HasValue)
            {
                // Without a container index, data stays null and LoadDynamicContent later builds
                // it from the mission id.
                data = new MissionData(missionData.Value,action);
            }
            else
            {
                Debug.LogWarning("MissionAction is referring to a mission that is not included in any Container.");
            }
        }

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Outside a running session, mission state is never touched.
            if (GameSession.Instance == null) return;
            var notif = Client.Client.Instance.notification;

            if (mission == null)
            {
                Debug.LogError("Mission is null!");
                return;
            }
            switch (Action)
            {
                case MissionResult.Accepted:
                    var currentStateOfMission = Client.Client.Instance.missions.GetCurrentStateOfMission(mission);
                    // Accepting requires both the tracked state and the mission's own state to be
                    // Discussed, so a repeated or late accept does nothing.
                    if (currentStateOfMission == MissionResult.Discussed &&
                        mission.CurrentState.Value == MissionResult.Discussed)
                    {
                        Client.Client.Instance.missions.StartMission(mission);
                
                        // Show notification for newly accepted missions, missions that were declined need to be
                        // accepted first and setting the state back to accepted should not display a notification.
                        notif.ShowMissionNotification(mission, MissionResult.Accepted, 3f);
                    }

                    break;
                case MissionResult.Declined:
                    // Decline, success and fail all apply only to a mission that is currently
                    // Accepted; from any other state they are silent no-ops.
                    if (Client.Client.Instance.missions.GetCurrentStateOfMission(mission) == MissionResult.Accepted)
                    {
                        Client.Client.Instance.missions.DeclineMissions(mission);
                        notif.ShowMissionNotification(mission, MissionResult.Declined, 3f);
                    }

                    break;
                case MissionResult.Success:
                    if (Client.Client.Instance.missions.GetCurrentStateOfMission(mission) == MissionResult.Accepted)
                    {
                        Client.Client.Instance.missions.SuccedMission(mission);
                        // Only this branch checks the notification service for null before using
                        // it.
                        if (notif != null)
                            notif.ShowMissionNotification(mission, MissionResult.Success, 3f);
                        // When rewards are not granted per success, the mission reward is given
                        // here, locally.
                        if (mission.RewardPerSuccess.Value == false)
                            Client.Client.Instance.missions.GiveMissionRewardLocally(mission);
                    }

                    break;
                case MissionResult.Failed:
                    if (Client.Client.Instance.missions.GetCurrentStateOfMission(mission) == MissionResult.Accepted)
                    {
                        Client.Client.Instance.missions.FailMission(mission);
                        notif.ShowMissionNotification(mission, MissionResult.Failed, 3f);
                    }

                    break;
                // Available and Discussed cannot be driven by this action and are only logged.
                case MissionResult.Available:
                case MissionResult.Discussed:
                default:
                    Debug.LogError("You are trying to Execute a Mission Action that is not either Declined, Accepted or Failed : " + Action.ToString());
                    break;
            }
        }
        /// <summary>
        /// Rebuilds the runtime Mission from data, creating data from the mission id when it was
        /// never indexed.
        /// </summary>
        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            if (data == null && mission == null)
            {
                return;
            }
            if (data == null)
            {
                if (mission == null)
                    return;
                data = new(mission.Id);
            }
            // First throws if the container holds no mission with that id.
            var sc = data.MissionScriptable.LoadContainer(scenario).Missions.First(x => x.Id == data.MissionId);
            mission = sc.Reference<Mission>();
        }

        public override string GetDescription()
        {
            if (Action == MissionResult.Accepted)
                return $"<b>Mission</b>: {Action} visible {mission.VisibleDuringDialog}";
            else
                return $"<b>Mission</b>: {Action}";
        }
    }
}
