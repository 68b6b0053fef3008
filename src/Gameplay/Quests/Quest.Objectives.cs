using System.Collections.Generic;
using Newtonsoft.Json;
using SYSALIN.Game.Scenarios;

namespace Gameplay.Quests
{
    /// <summary>
    /// Objectives a quest makes by id, each with the kind it was made as.
    /// </summary>
    public partial class Quest
    {
        [JsonIgnore]
        [System.NonSerialized]
        private readonly Dictionary<string, Objective> _objectivesById = new Dictionary<string, Objective>();

        /// <summary>
        /// The kind of each objective the quest made by id.
        /// </summary>
        [JsonIgnore]
        [System.NonSerialized]
        public readonly Dictionary<Objective, ResourceAssets.ObjectiveType> ObjectiveTypes = new Dictionary<Objective, ResourceAssets.ObjectiveType>();

        /// <summary>
        /// The objective the quest made under the id; a new one in the quest's current sector
        /// (its staging and its primary sector), added to its objectives, when there is none yet.
        /// </summary>
        public Objective GetOrCreateObjective(string id, ResourceAssets.ObjectiveType type)
        {
            if (_objectivesById.TryGetValue(id, out var objective))
            {
                return objective;
            }

            var sector = currentSector ?? StartSector;
            objective = new Objective
            {
                primarySector = sector,
                ObjectiveSectors = sector != null ? new List<GameSessionSector> { sector, sector } : new List<GameSessionSector>(),
                Classifiers = new List<Classifier>(),
                ObjectiveMissions = new List<SYSALIN.Game.Missions.Mission>()
            };
            _objectivesById[id] = objective;
            ObjectiveTypes[objective] = type;
            objectivesLibrary.AddObjective(objective);
            return objective;
        }
    }
}
