using Gameplay.Carryables;

namespace SYSALIN.Ship.Object
{
    public partial class ModuleUpgraderEffects
    {
        /// <summary>
        /// Carried by the local player while a carrier the local client owns holds it.
        /// </summary>
        public void SetCarrierState(ICarrier carrier, bool carried)
        {
            carriedByLocalPlayer = carried && carrier != null && carrier.AmOwner;
        }
    }
}
