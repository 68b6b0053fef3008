using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The attractor as a part of its module: the hull it is on, the module's power, and
    /// switching the attraction on and off.
    /// </summary>
    public partial class CarryableAttractor
    {
        /// <summary>
        /// The hull the attractor is built on, among its parents.
        /// </summary>
        public ShipHull Node => GetComponentInParent<ShipHull>();

        /// <summary>
        /// True while the module the attractor belongs to is powered.
        /// </summary>
        public bool IsPowered
        {
            get
            {
                var module = GetComponentInParent<CellModule>();
                return module != null && module.PowerDrain != null && module.IsPowered;
            }
        }

        public void SetEnabled(bool enabled)
        {
            if (enabled)
            {
                EnableAttraction();
            }
            else
            {
                DisableAttraction();
            }
        }
    }
}
