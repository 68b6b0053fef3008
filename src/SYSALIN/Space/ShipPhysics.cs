using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Shared settings of the ships' physics queries: a reusable hit buffer and the layers the
    /// queries look at.
    /// </summary>
    public class ShipPhysics
    {
        public static ShipPhysics Instance { get; } = new ShipPhysics();

        public readonly Collider[] buffer = new Collider[64];

        /// <summary>
        /// The layers searched; all of them.
        /// </summary>
        public int mask = ~0;
    }
}
