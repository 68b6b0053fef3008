namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// VoidJumpState as the jump displays read it: states stand side by side in their system, so
    /// the highest parent of a state is the state itself.
    /// </summary>
    public abstract partial class VoidJumpState
    {
        public VoidJumpState GetHighestParent()
        {
            return this;
        }

        /// <summary>
        /// The system this state belongs to.
        /// </summary>
        public VoidJumpSystem system => voidJumpSystem;
    }
}
