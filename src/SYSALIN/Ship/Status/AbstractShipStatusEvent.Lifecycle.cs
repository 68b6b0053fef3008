using System;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// An event's life under its notification controller: the controller it fires through, the
    /// hooks the controller calls, and the line it writes to the ship's log.
    /// </summary>
    public abstract partial class AbstractShipStatusEvent
    {
        /// <summary>
        /// The controller this event fires through; set when the controller initialises it.
        /// </summary>
        [NonSerialized] public ShipStatusNotificationController shipStatusNotificationController;

        /// <summary>
        /// Whether firing the event also writes <see cref="logMessage"/> to the ship's log.
        /// </summary>
        public bool logEvent;
        public string logMessage;

        public virtual void OnInitialize(ShipStatusNotificationController controller)
        {
            shipStatusNotificationController = controller;
            _shipStatus = controller != null ? controller.GetComponentInParent<ShipStatus>() : null;
        }

        /// <summary>
        /// Called once the event is set up in the session.
        /// </summary>
        public virtual void OnCreate()
        {
        }

        /// <summary>
        /// Called when the controller goes away; the event lets go of its listeners.
        /// </summary>
        public virtual void OnDestroy()
        {
            _listeners.UnsubscribeAll();
        }
    }
}
