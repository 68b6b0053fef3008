/*
 * Starts a mission as a scenario action: each run wraps the chosen MissionData in a new Mission
 * and passes it to the mission manager. The editor description names the chosen mission, or "none"
 * when it is unset.
 */
using System;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios.Actions;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Starts a mission made from its data through the mission manager.
    /// </summary>
    [Serializable]
    public class ActionActivateMission : AbstractScenarioClassifierAction
    {
        public MissionData mission;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            var manager = MissionManager.Instance;
            // With no mission set or no manager in the scene, the action only logs a warning and
            // does nothing.
            if (mission == null || manager == null)
            {
                Debug.LogWarning("ActionActivateMission needs a mission and a mission manager");
                return;
            }

            var instance = new Mission(mission);
            manager.StartCoroutine(manager.StartMissionDelayed(instance));
            instance.StartMission();
        }

        public override string GetDescription()
        {
            return $"<b>Activate mission : {(mission != null ? mission.name : "none")}</b>";
        }
    }
}
