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
