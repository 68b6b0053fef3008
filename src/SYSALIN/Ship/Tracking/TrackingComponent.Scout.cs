using UnityEngine;

namespace SYSALIN.Ship.Tracking
{
    /// <summary>
    /// What a scout reads and sets on the player ship's tracking: when the tracking ends, the
    /// ship's network side and the tracker last placed.
    /// </summary>
    public partial class TrackingComponent
    {
        /// <summary>
        /// When the tracking ends, in game time; float.MaxValue keeps it going.
        /// </summary>
        public float EndTime;

        /// <summary>
        /// The tracker beacon last attached to this ship.
        /// </summary>
        public TrackingModule networkObject;

        public TrackingNetwork network => new TrackingNetwork(GetComponentInParent<PlayerShip>());
    }

    /// <summary>
    /// The tracked ship's side of the network: the ship that owns the tracking.
    /// </summary>
    public class TrackingNetwork
    {
        public readonly MonoBehaviour owner;

        public TrackingNetwork(MonoBehaviour owner)
        {
            this.owner = owner;
        }
    }
}
