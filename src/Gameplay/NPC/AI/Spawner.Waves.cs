using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class Spawner
    {
        /// <summary>
        /// Raised each time the count towards the next wave changes.
        /// </summary>
        public event Action OnNewWavePeriod;

        public SpawnerWavePeriod wavePeriod = new SpawnerWavePeriod();

        /// <summary>
        /// Every unit this spawner has out now, across all its entries.
        /// </summary>
        public List<OrbitObject> spawnedShips =>
            (possibleUnitsToSpawn ?? new List<SpawnerUnitEntry>())
            .Where(entry => entry != null)
            .SelectMany(entry => entry.ActiveUnits)
            .SelectMany(units => units)
            .Where(unit => unit != null)
            .ToList();

        /// <summary>
        /// Sets how far the spawner is towards its next wave and tells the listeners.
        /// </summary>
        public void NewWavePeriod(int counter, int threshold)
        {
            wavePeriod.nextWaveCounter = counter;
            wavePeriod.nextWaveThreshold = threshold;
            OnNewWavePeriod?.Invoke();
        }
    }

    /// <summary>
    /// How far a spawner is towards its next wave: the counter runs up to the threshold.
    /// </summary>
    [Serializable]
    public class SpawnerWavePeriod
    {
        public int nextWaveCounter;
        public int nextWaveThreshold;
    }
}
