using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// The objects the simulation holds.
    /// </summary>
    public static partial class Simulation
    {
        /// <summary>
        /// Every active object of the given kind in the loaded scenes.
        /// </summary>
        public static IEnumerable<T> GetAll<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectsOfType<T>();
        }
    }
}
