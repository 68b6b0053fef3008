using SYSALIN.Client.Ship.Interactions;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Asking the door for a state, the news that it closed, and the actor of its partner door.
    /// </summary>
    public partial class AbstractDoor
    {
        /// <summary>
        /// The actor of the door paired with this one, which closes in its place while this one
        /// is open.
        /// </summary>
        [SerializeField] public DoorActor partnerDoorActor;

        /// <summary>
        /// Published on PAL.GlobalEvents each time a door closes.
        /// </summary>
        public class OnClosedState
        {
            public readonly AbstractDoor Door;

            public OnClosedState(AbstractDoor door)
            {
                Door = door;
            }
        }

        /// <summary>
        /// Opens or closes the door; a door that closes tells it on PAL.GlobalEvents. isInit marks
        /// a state set up by the game rather than asked for by a player; the door moves the same
        /// way.
        /// </summary>
        public void ChangeState(OpenState state, bool isInit)
        {
            ManualTriggerToggleDoor(state == OpenState.OPEN, door =>
            {
                if (state == OpenState.CLOSED)
                {
                    PAL.GlobalEvents.Publish(door, new OnClosedState(door));
                }
            });
        }
    }
}
