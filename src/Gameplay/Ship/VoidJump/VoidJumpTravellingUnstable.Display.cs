namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The unstable travel as the HUD reads it: when stability was lost on the room's clock, and
    /// the stable travel of the same jump.
    /// </summary>
    public partial class VoidJumpTravellingUnstable
    {
        /// <summary>
        /// The room's time in seconds when the travel turned unstable; 0 before it did.
        /// </summary>
        public double ChangedTimeAtStability => enterTimestamp == -1 ? 0d : (uint)enterTimestamp / 1000.0;

        /// <summary>
        /// The jump's stable travel state, when the system has one.
        /// </summary>
        public VoidJumpTravellingStable VoidJumpTravellingStable => voidJumpSystem?.states?.Find(s => s is Gameplay.Ship.VoidJump.VoidJumpTravellingStable) as Gameplay.Ship.VoidJump.VoidJumpTravellingStable;
    }
}
