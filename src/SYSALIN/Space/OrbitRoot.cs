using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// The top orbit of a star system: the objects that orbit the system directly.
    /// </summary>
    public class OrbitRoot
    {
        public readonly List<OrbitObject> Orbiters = new List<OrbitObject>();

        /// <summary>
        /// Takes <paramref name="orbiter"/> out of the system's orbit.
        /// </summary>
        public void RemoveOrbiter(OrbitObject orbiter)
        {
            Orbiters.Remove(orbiter);
        }
    }
}
