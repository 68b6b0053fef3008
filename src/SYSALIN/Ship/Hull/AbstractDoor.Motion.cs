using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Where the door is in its motion, read from its open flag and whether it is moving, and the
    /// colliders that make up its leaves.
    /// </summary>
    public partial class AbstractDoor
    {
        /// <summary>
        /// True while the door moves; it is then opening or closing towards <see cref="IsOpen"/>.
        /// </summary>
        public bool IsMoving => IsTransitioning;

        public bool IsOpening => IsTransitioning && isOpen;

        public bool IsClosing => IsTransitioning && isOpen == false;

        /// <summary>
        /// True when the door is shut and not moving.
        /// </summary>
        public bool IsClosed => isOpen == false && IsTransitioning == false;

        /// <summary>
        /// Open or closed, from <see cref="IsOpen"/>.
        /// </summary>
        public DoorState DoorState => IsOpen ? DoorState.Open : DoorState.Closed;

        /// <summary>
        /// The door's colliders, found among its children.
        /// </summary>
        public Collider[] colliders => GetComponentsInChildren<Collider>();
    }
}
