using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Scene singleton that holds the orbit the local player is in.
    /// </summary>
    public class OrbitPhysicsManager : MonoBehaviour
    {
        public static OrbitPhysicsManager Instance { get; private set; }

        /// <summary>
        /// The orbit the local player is in, or null.
        /// </summary>
        public OrbitObject LocalPlayerOrbit { get; set; }

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }
    }
}
