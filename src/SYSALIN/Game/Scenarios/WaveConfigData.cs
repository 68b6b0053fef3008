using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// One wave of a wave collection as it runs: its settings and the craft spawned for it so far.
    /// </summary>
    public class WaveConfigData
    {
        public readonly WaveCollectionData.Wave Wave;
        public readonly HashSet<SpaceCraft> SpawnedSpaceCrafts;

        public WaveConfigData(WaveCollectionData.Wave wave, IEnumerable<SpaceCraft> spawnedSpaceCrafts)
        {
            Wave = wave;
            SpawnedSpaceCrafts = new HashSet<SpaceCraft>(spawnedSpaceCrafts);
        }
    }
}
