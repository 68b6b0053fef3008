using System.Collections.Generic;
using UnityEngine;
using ResourceAssets;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;

namespace SYSALIN.Game.Scenarios
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Quests/Wave Spawn", order = 51)]
    public partial class WaveCollectionData : ScriptableObject, ISelfReferencingResourceAsset
    {
        [SerializeField, HideInInspector] public GUIDUnion assetGuid;
        #region INTERFACE IMPLEMENTATION
        public GUIDUnion ContainerGuid { get => assetGuid; set => assetGuid = value; }
        public string DisplayName { get => name; set => name = value; }
        #endregion -----

        /// <summary>
        /// When set, waves advance on their own once each wave's duration runs out.
        /// </summary>
        public bool autoProgress;
        public List<Wave> waves;

        [System.Serializable]
        public partial class Wave
        {
            public List<SpawnReference> spawnReferences;
            /// <summary>
            /// Duration is in seconds; a later wave starts only after this time has passed since
            /// the current one spawned.
            /// </summary>
            public float duration;
            public WaveConfig config;
        }

        [System.Serializable]
        public class WaveConfig
        {
            public TagSetup tags;
            public ArrivalPositioning arrivalPositioning;
            public PositioningConfig positioningConfig;
        }

        /// <summary>
        /// Throws if waves was never assigned.
        /// </summary>
        public int WaveCount => waves.Count;

        /// <summary>
        /// Whether the running collection advances by itself; without a WavesSpawnManager the
        /// asset's own autoProgress is read.
        /// </summary>
        public bool AutoProgressFlag
        {
            get => WavesSpawnManager.Instance != null ? WavesSpawnManager.Instance.GetState(this).autoProgress : autoProgress;
            set
            {
                if (WavesSpawnManager.Instance != null)
                    WavesSpawnManager.Instance.ToggleAutoProgress(this, value);
            }
        }

        /// <summary>
        /// The index of the next wave to spawn; raising it spawns the waves up to the new index.
        /// </summary>
        public int CurrentProgress
        {
            get => WavesSpawnManager.Instance != null ? WavesSpawnManager.Instance.GetState(this).currentWaveIdx : 0;
            set
            {
                var manager = WavesSpawnManager.Instance;
                if (manager == null)
                    return;

                var state = manager.GetState(this);
                while (state.currentWaveIdx < value && state.currentWaveIdx < waves.Count)
                    manager.ProgressToNextWave(state);
            }
        }

        /// <summary>
        /// Starts the collection from its first wave; the manager spawns in the current sector.
        /// </summary>
        public void StartWave(SpawnHandle spawnHandle)
        {
            if (WavesSpawnManager.Instance != null)
                WavesSpawnManager.Instance.StartWaves(this);
        }

        public int GetNumWaves() => WaveCount;

        /// <summary>
        /// Raised with this collection and a wave index when the WavesSpawnManager spawns a wave or
        /// a wave arrives; listeners filter by collection.
        /// </summary>
        public event System.Action<WaveCollectionData, int> OnEvent
        {
            add
            {
                if (WavesSpawnManager.Instance == null)
                    return;
                WavesSpawnManager.Instance.WaveSpawned += value;
                WavesSpawnManager.Instance.WaveArrived += value;
            }
            remove
            {
                if (WavesSpawnManager.Instance == null)
                    return;
                WavesSpawnManager.Instance.WaveSpawned -= value;
                WavesSpawnManager.Instance.WaveArrived -= value;
            }
        }

        public void StopAllWaves()
        {
            if (WavesSpawnManager.Instance != null)
                WavesSpawnManager.Instance.StopWaves(this);
        }
    }
}
