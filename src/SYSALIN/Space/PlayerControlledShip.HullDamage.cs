using SYSALIN.Ship.Repair;

namespace SYSALIN.Space
{
    public partial class PlayerControlledShip
    {
        private HullDamageController _hullDamageController;

        /// <summary>
        /// The controller that opens and repairs this ship's hull breaches; found among the
        /// ship's children on first use.
        /// </summary>
        public HullDamageController HullDamageController => _hullDamageController != null ? _hullDamageController : (_hullDamageController = GetComponentInChildren<HullDamageController>(true));
    }
}
