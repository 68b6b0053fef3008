using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A railgun turret: it can be the crew's current target marker, aiming at a navigation
    /// target.
    /// </summary>
    public class RailgunTurretModule : TurretModule
    {
        public override ShipModuleType ShipModuleType => ShipModuleType.Turret_Railgun;

        /// <summary>
        /// The navigation target the railgun's waypoint marker points at; null without one.
        /// </summary>
        public Transform waypointUINavTarget;

        public bool IsCurrentTarget;

        public void SetAsCurrentTarget(bool isCurrent)
        {
            IsCurrentTarget = isCurrent;
        }
    }
}
