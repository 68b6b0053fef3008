using System.Collections.Generic;
using UnityEngine;
using ResourceAssets;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;

namespace SYSALIN.Game.Scenarios
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Quests/Wave Spawn", order = 51)]
    public class WaveCollectionData : ScriptableObject, ISelfReferencingResourceAsset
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
        public class Wave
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
    }
}
