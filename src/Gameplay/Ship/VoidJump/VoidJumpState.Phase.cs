namespace Gameplay.Ship.VoidJump
{
    public abstract partial class VoidJumpState
    {
        /// <summary>
        /// The jump's phases as numbers, in the order of <see cref="VoidJumpStateKind"/>, for code
        /// that switches on a state or compares states: no jump, the departure (the drive
        /// engaging) and the arrival (spinning down at the destination).
        /// </summary>
        public const int None = (int)VoidJumpStateKind.Inactive;
        public const int Departure = (int)VoidJumpStateKind.Engaging;
        public const int Arrival = (int)VoidJumpStateKind.Arriving;

        /// <summary>
        /// The state's phase number; no state is no jump.
        /// </summary>
        public static implicit operator int(VoidJumpState state)
        {
            return (int)(state != null ? state.StateKind : VoidJumpStateKind.Inactive);
        }
    }
}
