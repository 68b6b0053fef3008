using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// The generation of the scene's solar system: whether a system is being played from its
    /// generated sectors.
    /// </summary>
    public class SceneGeneration : MonoBehaviour
    {
        private static SceneGeneration _instance;

        /// <summary>
        /// The scene's generation; null while the scene has none.
        /// </summary>
        public static SceneGeneration Get => _instance;

        /// <summary>
        /// True while the scene plays a generated solar system.
        /// </summary>
        public bool _isSolarRunning;

        /// <summary>
        /// Whether the generation is ready, with a notice when that changes.
        /// </summary>
        public class ReadyState
        {
            public bool Ready;

            public event System.Action<bool> Changed;

            public void SetState(bool ready)
            {
                if (Ready == ready)
                    return;
                Ready = ready;
                Changed?.Invoke(ready);
            }
        }

        /// <summary>
        /// How many of a system's sections are generated side by side.
        /// </summary>
        [System.Serializable]
        public class ParallelGenerations
        {
            public int sectionCount;
        }

        public ParallelGenerations parallelGenerations = new ParallelGenerations();

        /// <summary>
        /// Sections of the system being switched to that have spawned so far.
        /// </summary>
        public int _spawned;

        /// <summary>
        /// Set once the switched-to system's sections have all spawned.
        /// </summary>
        public ReadyState _ready = new ReadyState();

        /// <summary>
        /// Index of the solar system being played.
        /// </summary>
        public int _systemIndex;

        /// <summary>
        /// Starts playing the solar system at the index: its sections spawn from none, and the
        /// generation is not ready until they all have. With immediate, they count as spawned.
        /// </summary>
        public void SwitchSystems(int systemIndex, bool immediate)
        {
            _systemIndex = systemIndex;
            _isSolarRunning = true;
            _spawned = immediate ? parallelGenerations.sectionCount : 0;
            _ready.SetState(immediate);
        }

        public void Awake()
        {
            _instance = this;
        }

        public void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
