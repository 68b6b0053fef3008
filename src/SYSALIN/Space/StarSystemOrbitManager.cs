using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The clock the star system's orbits move by: the time of the current fixed update.
    /// </summary>
    public class StarSystemOrbitManager
    {
        public static StarSystemOrbitManager Instance { get; } = new StarSystemOrbitManager();

        /// <summary>
        /// The time of the current fixed update, in seconds.
        /// </summary>
        public float CurrentFixedUpdateTime => Time.fixedTime;
    }
}
