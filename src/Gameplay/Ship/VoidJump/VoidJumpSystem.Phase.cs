namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpSystem
    {
        /// <summary>
        /// The jump's state now, as the ship's lights read its phase.
        /// </summary>
        public VoidJumpState voidJumpState => activeState;
    }
}
