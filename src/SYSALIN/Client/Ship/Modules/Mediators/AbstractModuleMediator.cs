using SYSALIN.Client.Ship.Hull;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using Networking;
using ResourceAssets;
using Gameplay.Power;
using SYSALIN.Client.UI;
using SYSALIN.UI;
using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    /// <summary>
    /// Base for glue between a ship module and its scene parts; the module is found by this
    /// object's instance id and linked to the power switch.
    /// </summary>
    public abstract class AbstractModuleMediator<T> : MonoBehaviour, IShipModuleMediator<T>, IShipModuleMediator
        where T : CellModule
    {
        [SerializeField] public SwitchClicker powerSwitch;

        public readonly AutoUnsubscribeCollection listeners = new AutoUnsubscribeCollection();

        public T Module { get; set; }
        public bool initListeners = false;

        CellModule IShipModuleMediator.Module => Module;
        public SwitchClicker PowerSwitch => powerSwitch;

        public virtual void Awake()
        {
        }

        /// <summary>
        /// Starts the matching client only Module, for a tutorial etc to also write their own.
        /// </summary>
        public virtual void Start()
        {
            // Marks listeners as set up before the module lookup runs.
            initListeners = true;

            ClientModuleController.Instance.Devices.TryGetModule(
                gameObject.GetInstanceID(),
                out CellModule module
            );
            // A module not registered under this id is looked for on this object; without one
            // Module stays null and later steps skip the power link.
            if (module != null)
            {
                Module = ((T)module);
            }
            else
            {
                Module = GetComponent<T>();
            }

            InitializeListeners();
            InitializeDeconstructButton();
        }

        /// <summary>
        /// Initializes the button to rip a module down
        /// </summary>
        public void InitializeDeconstructButton()
        {
            DeconstructButton deconstructor = GetComponentInChildren<DeconstructButton>(true);
            if (deconstructor != null)
            {
                ClickerInteractable clickable = deconstructor.GetComponent<ClickerInteractable>();
                if (clickable)
                {
                    clickable.OnClicked += OnClickedDeconstructButton;
                }
            }
        }

        /// <summary>
        /// Initializes the listeners to the console device
        /// </summary>
        public void InitializeListeners()
        {
            if (Module != null)
            {
                listeners.Add(powerSwitch.AddPowerOnlyDevice(Module));
            }
        }

        /// <summary>
        /// Initializes the listeners to the poweredObjects list
        /// </summary>
        public void InitializePoweredLightSources()
        {
            // Needs a central server; otherwise no light source is linked.
            if (CentralServer.Instance == null) return;

            PoweredLightSource lightSource = GetComponentInChildren<PoweredLightSource>(true);

            // A light is powered only when its power id matches this switch.
            if (lightSource != null && powerSwitch != null && lightSource.powerID == powerSwitch.id)
            {
                listeners.Add(powerSwitch.AddPowerOnlyDevice(lightSource));
            }
        }

        public void OnClickedDeconstructButton()
        {
            Debug.LogWarning("Network event, but this remote event is not pushed from the server");
        }

        /// <summary>
        /// As this mediator get destroyed we clean the Console 
        /// and it's listeners.
        /// </summary>
        public virtual void OnDestroy()
        {
            // Drops every power link added through listeners.
            listeners.UnsubscribeAll();
        }
        public virtual void OnEnable()
        {
            // Announces this mediator each time it is enabled, not only once.
            GlobalShipRelayEvents.OnReceivedModule?.Invoke(this);
        }
    }

}
