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
            // Made without an asset, the objective gets one of its own under the id, with a main
            // mission to start when it goes on (Objective.SetState) and a guid of its own.
            var asset = UnityEngine.ScriptableObject.CreateInstance<ObjectiveData>();
            asset.name = id;
            asset.assetGuid = GUIDUnion.Parse(id);
            asset.mainMission = UnityEngine.ScriptableObject.CreateInstance<MissionData>();
            asset.mainMission.name = id;
            objective = new Objective
            {
                Asset = asset,
                primarySector = sector,
                ObjectiveSectors = sector != null ? new List<GameSessionSector> { sector, sector } : new List<GameSessionSector>(),
                Classifiers = new List<Classifier>(),
                ObjectiveMissions = new List<SYSALIN.Game.Missions.Mission> { new SYSALIN.Game.Missions.Mission(asset.mainMission) }
            };
            _objectivesById[id] = objective;
            ObjectiveTypes[objective] = type;
            objectivesLibrary.AddObjective(objective);
            return objective;
        }
    }
}
