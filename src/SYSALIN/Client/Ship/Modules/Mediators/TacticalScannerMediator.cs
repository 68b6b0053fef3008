/*
 * Tactical scanner mediator. The power switch turns scanning on or off through SetScanState rather
 * than SetPowerState. The diode is linked to the module after base.Start. The dish rotator is
 * enabled in Start to match the module's scanning state at that moment.
 */
using SYSALIN.Client.Ship.Views;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Scanning;
using FMODUnity;
using Gameplay.Power;
using UnityEngine;
using SYSALIN.Client.Audio;
using JetBrains.Annotations;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    public class TacticalScannerMediator : AbstractModuleMediator<TacticalScannerModule>
    {
        [SerializeField] public Transform[] scanDishes;
        [SerializeField] public LocalRotateOverTime localRotator;
        [SerializeField] public Diode diode;
        /// <summary>
        /// Annotated as possibly null.
        /// </summary>
        [CanBeNull] public ScanComponent _scanComponent;

        public override void Awake()
        {
            base.Awake();
            powerSwitch.powerUpdated += OnPowerStateChange;
        }

        public override void Start()
        {
            base.Start();
            listeners.Add(diode.AddPowerOnlyDevice(Module));
            // Module must be non-null here; the rotator is set only once, in Start.
            localRotator.enabled = Module.IsScanning.Value;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public void OnPowerStateChange(bool isOn)
        {
            Module?.SetScanState(isOn);
        }
    }
}
