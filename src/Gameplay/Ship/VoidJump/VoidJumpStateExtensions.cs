namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// Null checks the void drive writes as calls on a possibly missing jump state.
    /// </summary>
    public static class VoidJumpStateExtensions
    {
        /// <summary>
        /// True when there is a state (the system has one active).
        /// </summary>
        public static bool IsNotNull(this VoidJumpState state)
        {
            return state != null;
        }
    }
}
