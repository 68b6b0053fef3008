using System;
using Gameplay.NPC.AI;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Infestation objective: a spawner sends waves until its targets are cleared.
    /// </summary>
    [Serializable]
    public class MissionInfestationBC : MissionBehaviour
    {
        [NonSerialized] public Spawner Spawner;
    }
}
