namespace Gameplay.Ship.VoidJump
{
    public abstract partial class VoidJumpState
    {
        /// <summary>
        /// The jump's phases as numbers, in the order of <see cref="VoidJumpStateKind"/>, for code
        /// that switches on a state or compares states: no jump, the drive charging (engaging),
        /// the departure (warping into the void) and the arrival (spinning down at the destination).
        /// </summary>
        public const int None = (int)VoidJumpStateKind.Inactive;
        public const int Charging = (int)VoidJumpStateKind.Engaging;
        public const int Departure = (int)VoidJumpStateKind.Void;
        public const int Arrival = (int)VoidJumpStateKind.Arriving;

        /// <summary>
        /// The drive primed for the jump: the engines engaging (spin-up) once the helm commits to
        /// it, the first phase of a jump under way; the same phase as <see cref="Charging"/>.
        /// </summary>
        public const int PRIMED = (int)VoidJumpStateKind.Engaging;

        /// <summary>
        /// The destination is known and the ship approaches it (VoidJumpApproachingDestination and
        /// the other approaching states): the jump's target has been identified.
        /// </summary>
        public const int DestinationIdentified = (int)VoidJumpStateKind.Approaching;

        /// <summary>
        /// The state's phase number; no state is no jump.
        /// </summary>
        public static implicit operator int(VoidJumpState state)
        {
            return (int)(state != null ? state.StateKind : VoidJumpStateKind.Inactive);
        }
    }
}
