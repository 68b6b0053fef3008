namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// Reading a void jump state.
    /// </summary>
    public static class VoidJumpExtensions
    {
        /// <summary>
        /// True while the ship is between sectors: from entering the void until it arrives.
        /// </summary>
        public static bool IsSectorJumping(this VoidJumpState state)
        {
            if (state == null)
            {
                return false;
            }
            switch (state.StateKind)
            {
                case VoidJumpStateKind.Void:
                case VoidJumpStateKind.Autopilot:
                case VoidJumpStateKind.Approaching:
                case VoidJumpStateKind.ExitHold:
                case VoidJumpStateKind.Relocating:
                case VoidJumpStateKind.FetchSectorState:
                    return true;
                default:
                    return false;
            }
        }
    }
}
