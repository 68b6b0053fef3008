namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Which way a void jump goes: on to another sector, or back to the one it came from.
    /// </summary>
    public enum EVoidJumpType
    {
        Forward,
        Return
    }
}
