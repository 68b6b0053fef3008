using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// What must stand for an objective or an encounter to count: classifiers that must be active,
    /// and missions that must be completed (or failed, when RequireMissionCompleted is false).
    /// </summary>
    [Serializable]
    public class ScenarioRequirement
    {
        public List<ClassifierData> Classifiers = new List<ClassifierData>();

        public List<MissionData> Missions = new List<MissionData>();

        public bool RequireMissionCompleted = true;
    }
}
