namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// Where a jump state stands between normal space and the void, read from its
    /// <see cref="VoidJumpState.StateKind"/>; a missing state is no jump.
    /// </summary>
    public static class VoidJumpStatePhaseExtensions
    {
        /// <summary>
        /// The drive is engaging: the ship is on its way into the void.
        /// </summary>
        public static bool IsJumping(this VoidJumpState state)
        {
            return state != null && state.StateKind == VoidJumpStateKind.Engaging;
        }

        /// <summary>
        /// The drive is spinning down at the destination: the ship is on its way out of the void.
        /// </summary>
        public static bool IsExiting(this VoidJumpState state)
        {
            return state != null && state.StateKind == VoidJumpStateKind.Arriving;
        }

        /// <summary>
        /// Passing between normal space and the void, in either direction.
        /// </summary>
        public static bool IsTransition(this VoidJumpState state)
        {
            return state.IsJumping() || state.IsExiting();
        }

        /// <summary>
        /// Travelling in the void: the same stages as <see cref="VoidJumpSystem.IsInVoid"/>.
        /// </summary>
        public static bool IsHyper(this VoidJumpState state)
        {
            return state != null && state.StateKind is VoidJumpStateKind.Void or VoidJumpStateKind.Autopilot
                or VoidJumpStateKind.Approaching or VoidJumpStateKind.ExitHold;
        }
    }
}
