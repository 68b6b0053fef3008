using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Modules
{
    public partial class CellModule : ModuleCellBase
    {
        /// <summary>
        /// The hull the module is built on.
        /// </summary>
        public ShipHull ConsolidatedHull => GetComponentInParent<ShipHull>();
    }
}
