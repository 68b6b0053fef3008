using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Ore extraction objective against a swarm: the swarm's targets are priority targets.
    /// </summary>
    [Serializable]
    public class MissionExtractOreSwarmBC : MissionBehaviour
    {
    }
}
