namespace Gameplay.Enhancements
{
    /// <summary>
    /// Combining enhancement states as flags.
    /// </summary>
    public static class EnhancementStateExtensions
    {
        /// <summary>
        /// True when every bit of the flag is set in the state.
        /// </summary>
        public static bool HasFlagDebug(this EnhancementState state, EnhancementState flag)
        {
            return (state & flag) == flag;
        }

        public static EnhancementState AddState(this EnhancementState state, EnhancementState flag)
        {
            return state | flag;
        }

        public static EnhancementState RemoveState(this EnhancementState state, EnhancementState flag)
        {
            return state & ~flag;
        }
    }
}
