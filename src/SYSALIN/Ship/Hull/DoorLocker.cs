namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// A door's lock and position as the door controller reads and sends them.
    /// </summary>
    public class DoorLocker
    {
        private readonly AbstractDoor _door;

        public DoorLocker(AbstractDoor door)
        {
            _door = door;
        }

        /// <summary>
        /// The lock state last asked for.
        /// </summary>
        public bool RequestedLockState;

        public bool IsOpen => _door.IsOpen;

        public bool IsLocked
        {
            get => _door.IsLocked;
            set => _door.IsLocked = value;
        }

        public bool DoorIsOpen()
        {
            return _door.IsOpen;
        }

        /// <summary>
        /// True while the door rests in its starting position: closed, or open for a door whose
        /// resting position is open.
        /// </summary>
        public bool BaseState()
        {
            return !_door.IsTransitioning && _door.IsOpen == _door.InvertedStartingPosition;
        }
    }
}
