using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// What the ray's visualisers listen to: the ray starting, each cast with the distance it
    /// reached and whether it hit, the ray stopping, and where it last hit.
    /// </summary>
    public partial class RayProjectile
    {
        public UnityEvent onRayStarted = new UnityEvent();
        public UnityEvent<float, bool> onRayTick = new UnityEvent<float, bool>();
        public UnityEvent onRayStopped = new UnityEvent();

        /// <summary>
        /// Where the ray last struck something.
        /// </summary>
        [System.NonSerialized] public Vector3 LastHitPoint;

        /// <summary>
        /// How far the ray is cast: its range.
        /// </summary>
        public float raycastLength => Range;
    }
}
