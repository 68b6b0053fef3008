/*
 * Gravity scoop mediator that forwards power switch changes to the module's SetPowerState and
 * links the diode to the module.
 */
using SYSALIN.Client.Ship.Views;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    public class GravityScoopMediator : AbstractModuleMediator<GravityScoopModule>
    {
        [SerializeField] public Diode diode;

        public override void Awake()
        {
            base.Awake();
            // Subscribed in Awake, so powerSwitch must be assigned in the inspector.
            powerSwitch.powerUpdated += OnPowerStateChange;
        }

        public override void Start()
        {
            base.Start();
            // Runs after base.Start has resolved Module; the link is stored in listeners and
            // removed on destroy.
            listeners.Add(diode.AddPowerOnlyDevice(Module));
        }

        public void OnPowerStateChange(bool isOn)
        {
            Module?.SetPowerState(isOn);
        }
    }
}
