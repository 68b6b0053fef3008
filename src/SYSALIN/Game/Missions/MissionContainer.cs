using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The missions a container asset holds for one scenario.
    /// </summary>
    public class MissionContainer
    {
        public MissionContainer(List<MissionContainerEntry> missions)
        {
            Missions = missions;
        }

        public List<MissionContainerEntry> Missions { get; }
    }
}
