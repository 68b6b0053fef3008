using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Finds where a mission is kept: the mission container assets registered and each mission's
    /// place in them.
    /// </summary>
    public static class MissionDataCreator
    {
        /// <summary>
        /// A mission's place: the container asset holding it and its id there.
        /// </summary>
        public struct MissionCreationData
        {
            public MissionContainerAsset Container;
            public int MissionId;
        }

        public static readonly List<MissionContainerAsset> Containers = new List<MissionContainerAsset>();

        public static void Register(MissionContainerAsset container)
        {
            if (container != null && !Containers.Contains(container))
                Containers.Add(container);
        }

        /// <summary>
        /// Where the mission is kept; null when no registered container holds it.
        /// </summary>
        public static MissionCreationData? Find(Mission mission)
        {
            foreach (var container in Containers)
            {
                if (container != null && container.missions.Contains(mission))
                    return new MissionCreationData { Container = container, MissionId = mission.Id };
            }
            return null;
        }

        /// <summary>
        /// The first registered container holding a mission with the id; null when none does.
        /// </summary>
        public static MissionContainerAsset FindContainer(int missionId)
        {
            foreach (var container in Containers)
            {
                if (container != null && container.missions.Exists(m => m != null && m.Id == missionId))
                    return container;
            }
            return null;
        }
    }
}
