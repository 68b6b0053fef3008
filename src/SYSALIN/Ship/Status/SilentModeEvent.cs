/*
 * Status event that fires through the controller whenever the view bus reports a silent-mode
 * change equal to triggerCondition.
 */
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Ship.Scanning;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class SilentModeEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public SilentModeState triggerCondition;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            _listeners.Subscribe(vb, "SfxBus.OnSilentModeChanged", OnSilentModeChanged);
        }

        public void OnSilentModeChanged(SilentModeState state)
        {
            // Any other state is ignored.
            if (state == triggerCondition)
            {
                shipStatusNotificationController.Fire(this);
            }
        }
    }
}
