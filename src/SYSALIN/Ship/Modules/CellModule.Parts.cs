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

        /// <summary>
        /// Whether the module is switched on.
        /// </summary>
        public bool IsOn { get; set; }

        /// <summary>
        /// Set once the crew has been told to repair the module, so the call goes out once.
        /// </summary>
        [System.NonSerialized] public bool hasBeenCalledForRepair;

        /// <summary>
        /// The build socket the module is installed in, among its parents, or null.
        /// </summary>
        public BuildSocket ParentSocket => GetComponentInParent<BuildSocket>();

        /// <summary>
        /// How the module may be taken down.
        /// </summary>
        [SerializeField] public DeconstructionRule DeconstructionRule = new DeconstructionRule();

        /// <summary>
        /// The ship cell the module sits in, among its parents.
        /// </summary>
        public Cell myShipCell => GetComponentInParent<Cell>();

        /// <summary>
        /// True when the socket of <paramref name="module"/> already holds a build box, so a
        /// second one cannot be made for it.
        /// </summary>
        public static bool AlreadyHasBuildBox(CellModule module)
        {
            var socket = module != null ? module.ParentSocket : null;
            return socket != null && socket.CurrentBuildBox != null;
        }

        /// <summary>
        /// Removes the module's object: over the network when this client owns it, else here.
        /// </summary>
        public void DestroyView()
        {
            if (photonView != null && photonView.IsMine)
            {
                Photon.Pun.PhotonNetwork.Destroy(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Switches the module off as a defect does.
        /// </summary>
        public void SwitchOffModuleByDefect()
        {
            TurnOff();
        }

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
