using Gameplay.Ship.VoidJump;

namespace SYSALIN.Space
{
    /// <summary>
    /// The void jump state changes of every player ship, heard in one place.
    /// </summary>
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// Raised with the ship, its new jump state and the state it left, after each change.
        /// </summary>
        public static readonly GameSignal<PlayerControlledShip, VoidJumpState, VoidJumpState> OnPreviousStateRelevantJumpStateChanged = new GameSignal<PlayerControlledShip, VoidJumpState, VoidJumpState>();
    }
}
