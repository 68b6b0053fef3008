using System;
using ResourceAssets;

namespace SYSALIN.Client
{
    /// <summary>
    /// Runs quests on the local sector: keeps the quest running and raises QuestStarted when
    /// one starts.
    /// </summary>
    public static class FacilityTwistController
    {
        public static ScenarioScript CurrentQuest { get; private set; }

        public static event Action<ScenarioScript> QuestStarted;

        /// <summary>
        /// Starts the quest unless another one runs; forced replaces a running quest. A null
        /// quest starts nothing.
        /// </summary>
        public static bool RunQuestOnLocalSector(ScenarioScript quest, bool forced = false)
        {
            if (quest == null)
            {
                return false;
            }

            if (CurrentQuest != null && CurrentQuest != quest && !forced)
            {
                UnityEngine.Debug.LogWarning($"FacilityTwistController: {CurrentQuest.name} is still running");
                return false;
            }

            CurrentQuest = quest;
            QuestStarted?.Invoke(quest);
            return true;
        }

        /// <summary>
        /// Ends the running quest.
        /// </summary>
        public static void EndQuest()
        {
            CurrentQuest = null;
        }
    }
}
