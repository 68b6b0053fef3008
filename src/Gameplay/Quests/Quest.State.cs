using System.Linq;
using ResourceAssets;
using SYSALIN.Game.Scenarios;

namespace Gameplay.Quests
{
    /// <summary>
    /// The quest's state as the quest manager's messages change it: an objective's state in a
    /// sector, and the quest's failure.
    /// </summary>
    public partial class Quest
    {
        /// <summary>
        /// A reference to the quest's asset; unassigned without one.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public QuestAssetRef QuestAssetRef => new QuestAssetRef { GUID = assetGuid };

        /// <summary>
        /// Sets the state of the objective of this quest with the id given in the sector given.
        /// A message meant for another quest, or for an objective the quest doesn't hold, changes
        /// nothing. A completed objective hands out its completion drop when giveReward is set.
        /// </summary>
        public void SetState(int[] objectiveGuid, AssetGUID questGuid, int sectorId, bool giveReward, ObjectiveState state)
        {
            if (objectiveGuid == null || !questGuid.ToGUIDUnion().Equals(assetGuid))
            {
                return;
            }

            foreach (var objective in objectivesLibrary.Objectives)
            {
                if (objective == null || !objective.Guid.guid.SequenceEqual(objectiveGuid))
                {
                    continue;
                }
                if (objective.ObjectiveSectors != null && objective.ObjectiveSectors.Count > 0
                    && !objective.ObjectiveSectors.Any(s => s != null && s.SectorIndex == sectorId))
                {
                    continue;
                }

                // Objective.SetState takes no completion; a completed objective changes its state,
                // tells the listeners and hands out its reward.
                if (state == ObjectiveState.Completed)
                {
                    objective.State = state;
                    objective.NotifyStateChanged();
                    if (giveReward)
                    {
                        objective.ObjectiveCompleted();
                    }
                    return;
                }
                objective.SetState(state, false);
                return;
            }
        }

        /// <summary>
        /// Marks the quest failed and no longer running.
        /// </summary>
        public void FailQuest()
        {
            HasFailed = true;
            Status.SetInactive(true);
        }
    }
}
