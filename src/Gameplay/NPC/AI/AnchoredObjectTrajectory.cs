namespace Gameplay.NPC.AI
{
    /// <summary>
    /// How a ship anchored to an object follows that object's trajectory.
    /// </summary>
    public partial class AnchoredObjectTrajectory
    {
        /// <summary>
        /// When set, the trajectory is read against time in seconds rather than time scaled to
        /// the 0-1 range of one pass; a jump sets it.
        /// </summary>
        public bool UseNonNormalizedTime;
    }
}
