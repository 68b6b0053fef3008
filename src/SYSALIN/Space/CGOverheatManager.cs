using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Keeps the overheat and hit effects' settings: how near the local player an effect must be
    /// to be spawned at all.
    /// </summary>
    public class CGOverheatManager : MonoBehaviour
    {
        public static CGOverheatManager Instance { get; private set; }

        [SerializeField]
        public float postProcessingSpawnRadius = DefaultPostProcessingSpawnRadius;

        public const float DefaultPostProcessingSpawnRadius = 100f;

        /// <summary>
        /// The radius around the local player inside which effects are spawned: the manager's
        /// setting, or the default while there is no manager.
        /// </summary>
        public static float PostProcessingSpawnRadius => Instance != null ? Instance.postProcessingSpawnRadius : DefaultPostProcessingSpawnRadius;

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
