using SYSALIN.Game.Scenarios.Actions;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class Spawner
    {
        /// <summary>
        /// Where the spawner places its units, set by the scenario.
        /// </summary>
        public Vector3 spawnPosition;

        /// <summary>
        /// How units spread around spawnPosition; null for the default distribution.
        /// </summary>
        public DistributionSettings distributionSettings;

        public void SetSpawnLocationLogic(Vector3 position, GameSessionSector sector, DistributionSettings settings)
        {
            spawnPosition = position;
            distributionSettings = settings;
            if (sector != null)
            {
                targetSector = sector;
                if (spawnHandle != null)
                {
                    spawnHandle.targetSectorTag = sector.GetSectorTag();
                }
            }
        }
    }
}
