using System;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Opening, closing and locking the door by hand, as the ship's door controller does.
    /// </summary>
    public partial class AbstractDoor
    {
        /// <summary>
        /// Set on doors whose resting position is open.
        /// </summary>
        [SerializeField] public bool InvertedStartingPosition;

        private DoorLocker _doorLocker;

        /// <summary>
        /// True while the door is moving between open and closed.
        /// </summary>
        public bool IsTransitioning { get; private set; }

        public DoorLocker DoorLocker => _doorLocker ??= new DoorLocker(this);

        /// <summary>
        /// Opens or closes the door and tells <paramref name="onFinished"/> once it is there; the
        /// door reaches its new position at once.
        /// </summary>
        public void ManualTriggerToggleDoor(bool open, Action<AbstractDoor> onFinished)
        {
            IsTransitioning = true;
            IsOpen = open;
            IsTransitioning = false;
            onFinished?.Invoke(this);
        }

        /// <summary>
        /// Locks or unlocks the door; a permanently locked door stays locked.
        /// </summary>
        public void ManualTriggerLockState(bool locked)
        {
            DoorLocker.RequestedLockState = locked;
            IsLocked = locked || permanentlyLocked;
        }
    }
}
