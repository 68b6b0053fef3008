using System.Collections.Generic;

namespace SYSALIN.Game.Scenarios.Actions
{
    public partial class SpawnSetup
    {
        /// <summary>
        /// Seconds before the spawned objects take part (collide, act).
        /// </summary>
        public float delay;

        /// <summary>
        /// The entries the setup spawns.
        /// </summary>
        public List<Spawn> spawnParameters() => spawns;
    }
}
