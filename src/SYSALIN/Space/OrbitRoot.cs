namespace SYSALIN.Space
{
    /// <summary>
    /// The top orbit of a star system: the objects that orbit the system's central body
    /// directly.
    /// </summary>
    public class OrbitRoot
    {
        private readonly OrbitSystemLogic _system;

        public OrbitRoot(OrbitSystemLogic system)
        {
            _system = system;
        }

        /// <summary>
        /// Takes <paramref name="orbiter"/> out of the system's orbit: it no longer turns around
        /// the central body.
        /// </summary>
        public void RemoveOrbiter(OrbitObject orbiter)
        {
            if (orbiter == null) return;
            var origin = _system.SystemOriginObject;
            if (origin != null && orbiter.spatialParent == origin)
            {
                orbiter.SetParent(null);
            }
        }
    }
}
