namespace SYSALIN
{
    /// <summary>
    /// Random values beyond the engine's own.
    /// </summary>
    public static class RandomExtensions
    {
        /// <summary>
        /// A random point inside the sphere of radius 1.
        /// </summary>
        public static UnityEngine.Vector3 insideUnitSphere => UnityEngine.Random.insideUnitSphere;
    }
}
