/*
 * Turns the missions referenced by classifiers into Mission instances. It skips null data, data
 * whose guid matches a mission already built, and data that fails to instantiate, so each guid
 * gets at most one Mission.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using Debug = SYSALIN.Debug;

namespace SYSALIN.Client.Quests
{
    public static class MissionsLoader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Mission> CreateMissions(List<Classifier> classifiers)
        {
            var missions = new List<Mission>();
            foreach (var missionData in MissionReferences.GetReferencedMissions(classifiers))
            {
                if (missionData == null)
                {
                    Debug.LogWarning("LevelLoader CreateMissions does not have missiondata");
                    continue;
                }

                // Linear search by guid, so distinct MissionData objects sharing a guid still
                // produce one Mission.
                if (missions.Find(m => m.guid.guidValue == missionData.guid) != null)
                    continue;

                var mission =
                    missionData.CreateScriptableObjectInstance<Mission>();
                if (mission == null) continue;

                missions.Add(mission);
            }

            return missions;
        }
    }
}
