/*
 * Reports when the ship's first switched-on void drive module moves into the configured
 * ActivationSyncState. Setup looks up that module and subscribes OnImpulseSyncChanged through the
 * model bus, or through the view bus on an individual client; with no such module nothing is
 * subscribed. Each sync change passes whether the new state equals triggerState.
 */
using System.Linq;
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Ship.Status
{
    public class EngineSyncEvent : AbstractShipStatusEvent
    {
        [UnityEngine.SerializeField]
        public ActivationSyncState triggerState;
        public VoidDriveModule _voidDriveModule;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            _voidDriveModule = shipStatus.Cells.Modules.PowerDrainAdjustedModules.
                GetModulesOfType<VoidDriveModule>(ModuleState.On).FirstOrDefault();
            
            if (!CG_Client.IsIndividualClient)
                _voidDriveModule?.Subscribe(this, mb, OnImpulseSyncChanged);
            else 
                _voidDriveModule?.SubscribeView(this, vb, OnImpulseSyncChanged);
        }

        public void OnImpulseSyncChanged(VoidDriveModule driveModule, ActivationSyncState state)
        {
            CheckState(state == triggerState, CheckBoth, true);
        }
    }
}
