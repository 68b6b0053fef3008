/*
 * Status event that fires through the controller when the pilot tracker reports that a spacecraft
 * is looking. Each enabled flag subscribes its own handler to that tracking-state event.
 */
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class TrackingEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public bool triggerOnBeingLookedAt;
        [SerializeField]
        public bool triggerOnFullyLookedAt;
        [SerializeField]
        public bool triggerWhenTrackerAppears;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            if (triggerOnBeingLookedAt)
            {
                _listeners.Subscribe(vb, "ShipPilotTrackerController.OnTrackingStateChanged", (ISpaceCraft spaceCraft, bool isLooking) =>
                {
                    // Reports that tracking has ended do not fire.
                    if (isLooking)
                    {
                        shipStatusNotificationController.Fire(this);
                    }
                });
            }
        
            if (triggerOnFullyLookedAt)
            {
                _listeners.Subscribe(vb, "ShipPilotTrackerController.OnTrackingStateChanged", (ISpaceCraft spaceCraft, bool isLooking) =>
                {
                    if (isLooking)
                    {
                        shipStatusNotificationController.Fire(this);
                    }
                });
            }
        }
    }
}
