/*
 * Jammer mediator that sends power switch changes to the module's SetPowerState and links the
 * diode to the module once base.Start has resolved it.
 */
using SYSALIN.Client.Ship.Views;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    public class JammerModuleMediator : AbstractModuleMediator<JammerModule>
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
            listeners.Add(diode.AddPowerOnlyDevice(Module));
        }

        public override void OnDestroy()
        {
            // Only the base cleanup runs, which undoes the diode link stored in listeners.
            base.OnDestroy();
        }

        public void OnPowerStateChange(bool isOn)
        {
            Module?.SetPowerState(isOn);
        }
    }
}
