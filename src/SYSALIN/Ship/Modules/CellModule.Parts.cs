using SYSALIN.Ship.Hull;
using UI.Core;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// What other parts ask of a module as a part of the ship: the module itself, the hull it is
    /// built on, its part id, its kind and wizard entry, and its network support component.
    /// </summary>
    public partial class CellModule
    {
        /// <summary>
        /// The kind of module; thrusters measure their base value as resistance.
        /// </summary>
        [SerializeField] public ModuleType ModuleType;

        /// <summary>
        /// The module's entry in the build wizard.
        /// </summary>
        [SerializeField] public CellModuleWizardItem CellModuleWizardItem = new CellModuleWizardItem();

        /// <summary>
        /// Which prefab of which module library the module was built from.
        /// </summary>
        [System.NonSerialized] public ShipPartID CID = new ShipPartID();

        private NetworkObjectSupportComponent _networkObjectSupport;

        /// <summary>
        /// The module as a part of the ship.
        /// </summary>
        public CellModule Module => this;

        /// <summary>
        /// The hull the module is built on, among its parents.
        /// </summary>
        public ShipHull Node => GetComponentInParent<ShipHull>();

        /// <summary>
        /// The component on the module that switches its class modifiers into overdrive and
        /// back, or null when it has none.
        /// </summary>
        public NetworkObjectSupportComponent Cell_NetworkObjectSupportComponent
        {
            get
            {
                if (_networkObjectSupport == null)
                {
                    _networkObjectSupport = GetComponent<NetworkObjectSupportComponent>();
                }
                return _networkObjectSupport;
            }
        }
    }
}
