using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// The cluster of star systems, and where things can be placed in it.
    /// </summary>
    public static class GalaxyCluster
    {
        /// <summary>
        /// Picks places inside the cluster.
        /// </summary>
        public class PositionGenerator
        {
            /// <summary>
            /// A random place within the radius of the position.
            /// </summary>
            public Vector3 GetInnerPositionFor(Vector3 position, float radius)
            {
                return position + Random.insideUnitSphere * radius;
            }
        }

        public static readonly PositionGenerator CheckGenerator = new PositionGenerator();
    }
}
