namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Where a jump stands in working out its arrival: not yet begun, being worked out, or worked
    /// out and about to arrive.
    /// </summary>
    public enum VoidJumpStatus
    {
        NONE,
        PRE_CALCULATION,
        PRE_CALCULATED,
    }
}
