using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// An asset holding missions; registers itself with MissionDataCreator when loaded.
    /// </summary>
    public class MissionContainerAsset : ScriptableObject
    {
        public List<Mission> missions = new List<Mission>();

        public void OnEnable()
        {
            MissionDataCreator.Register(this);
        }

        /// <summary>
        /// The missions for the scenario, each given the scenario as its owner when it has none.
        /// </summary>
        public MissionContainer LoadContainer(SYSALIN.Game.Scenarios.IScenario scenario)
        {
            var entries = new List<MissionContainerEntry>();
            foreach (var mission in missions)
            {
                if (mission == null)
                    continue;
                if (mission.ScenarioOwner == null)
                    mission.ScenarioOwner = scenario;
                entries.Add(new MissionContainerEntry(mission.Id, mission));
            }
            return new MissionContainer(entries);
        }
    }
}
