/*
 * Holds WaveInfo, the key naming one spawned wave by collection GUID and wave index, and the
 * per-collection runtime state that WavesSpawnManager advances.
 */
namespace SYSALIN.Game.Scenarios
{
    // Provides a way to identify a specific wave within this collection.
    [System.Serializable]
    public class WaveInfo
    {
        public GUIDUnion wavesDataGuid;
        public int waveIndex;

        public WaveCollectionData WaveCollectionData => GUIDUnion.GetAssetFromGUID(wavesDataGuid) as WaveCollectionData;

        public bool IsWave(WaveCollectionData waveCollectionData, int requiredIndex)
        {
            return wavesDataGuid.Equals(waveCollectionData.assetGuid) && waveIndex == requiredIndex;
        }
    }

    public class WaveCollectionState
    {
        public const float SECONDS_TO_MS = 1000.0f;

        public readonly WaveCollectionData waveCollectionData;
        public bool autoProgress;
        public int currentWaveIdx;
        public int currentWaveTimestamp;

        public WaveCollectionState(WaveCollectionData waveCollectionData)
        {
            this.waveCollectionData = waveCollectionData;
        }

        /// <summary>
        /// Converts the seconds of the wave at currentWaveIdx to milliseconds, truncating: 2.5 s
        /// gives 2500. The index must be below waves.Count, or the list indexer throws.
        /// </summary>
        public int CurrentWaveDurationMs => (int) (waveCollectionData.waves[currentWaveIdx].duration * SECONDS_TO_MS);
    }
}
