/*
 * Turns door open and close notifications from the ship status into status checks for one
 * configured door state. Setup throws unless shipStatus implements IDoorEventHandlers, then routes
 * both DoorOpened and DoorClosed into OnDoorChanged. That handler drops doors the optional filter
 * rejects, then compares the door's current state with the state picked by mode.
 */
using System;
using SYSALIN.Client;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class DoorEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public DoorEventMode mode;
        /// <summary>
        /// Readonly and set only by the constructor that takes a filter; the parameterless
        /// constructor leaves it null, and a null filter accepts every door.
        /// </summary>
        public readonly Func<AbstractDoor, bool> filter;

        public DoorEvent()
        {}

        public DoorEvent(Func<AbstractDoor, bool> filter) : this()
        {
            this.filter = filter;
        }
        
        public override void Setup(Network.ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            if (shipStatus is not IDoorEventHandlers doors)
                throw new Exception("oh no");

            doors.DoorOpened += OnDoorChanged;
            doors.DoorClosed += OnDoorChanged;
        }

        public void OnDoorChanged(AbstractDoor obj)
        {
            if (filter != null && !filter(obj))
                return;
            var state = mode switch
            {
                DoorEventMode.Open => DoorState.Open,
                DoorEventMode.Close => DoorState.Closed,
                _ => throw new Exception("oh no")
            };
            // The two enums are compared by integer value, so DoorState and the mapped state must
            // keep matching numbers; e.g. mode Close maps to DoorState.Closed, and a door now
            // Closed passes true.
            CheckState((int)obj.DoorState == (int)state, CheckBoth, obj);
        }

        public enum DoorEventMode
        {
            Open,
            Close
        }
    }
}
