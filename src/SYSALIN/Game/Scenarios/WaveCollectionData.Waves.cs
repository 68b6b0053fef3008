using System;
using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Game.Scenarios
{
    public partial class WaveCollectionData
    {
        /// <summary>
        /// Every wave of the collection with its index, each with the craft the WavesSpawnManager
        /// has spawned for it (none while no manager runs or the wave has not spawned).
        /// </summary>
        public IEnumerable<Tuple<WaveConfigData, int>> GetAllWaves()
        {
            if (waves == null)
            {
                yield break;
            }

            for (int i = 0; i < waves.Count; i++)
            {
                var spawned = new List<SpaceCraft>();
                var manager = WavesSpawnManager.Instance;
                if (manager != null)
                {
                    foreach (var entry in manager._waveInfoToShips)
                    {
                        if (entry.Key.IsWave(this, i))
                        {
                            spawned.AddRange(entry.Value);
                        }
                    }
                }

                yield return Tuple.Create(new WaveConfigData(waves[i], spawned), i);
            }
        }
    }
}
