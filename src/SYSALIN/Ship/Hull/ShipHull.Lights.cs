using System;
using Gameplay.Atmosphere;
using SYSALIN.Ship.Tracking;
using SYSALIN.Space;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The hull as its lights read it: its main room, the ship's hit points and the warning that
    /// an enemy tracks the ship.
    /// </summary>
    public partial class ShipHull
    {
        /// <summary>
        /// Where the hull's own alarms show.
        /// </summary>
        public class Info
        {
            private readonly ShipHull _hull;

            public Info(ShipHull hull)
            {
                _hull = hull;
            }

            /// <summary>
            /// The hull's main room: the first room on the hull or under it.
            /// </summary>
            public Room Room => _hull.GetComponentInChildren<Room>();
        }

        private Info _info;

        public Info info => _info ??= new Info(this);

        private PlayerControlledShip OwnerShip => ship != null ? ship : GetComponentInParent<PlayerControlledShip>();

        /// <summary>
        /// The ship's hit points now.
        /// </summary>
        public float currentHitpoints => OwnerShip != null ? OwnerShip.HitPoints : 0f;

        /// <summary>
        /// Raised when an enemy starts tracking the ship (its tracking component's warning).
        /// </summary>
        public event Action onWarnedOfPresence
        {
            add
            {
                TrackingComponent tracking = GetComponentInParent<TrackingComponent>();
                if (tracking != null)
                {
                    tracking.PlayerShipStartedBeingTracked += value;
                }
            }
            remove
            {
                TrackingComponent tracking = GetComponentInParent<TrackingComponent>();
                if (tracking != null)
                {
                    tracking.PlayerShipStartedBeingTracked -= value;
                }
            }
        }
    }
}
