using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Marks an orbit object as a planet.
    /// </summary>
    public class PlanetLogic : MonoBehaviour
    {
        /// <summary>
        /// Set on planets that harm what comes near; AI targets only those among planets.
        /// </summary>
        [SerializeField] public bool dangerous;

        public bool Dangerous => dangerous;
    }
}
