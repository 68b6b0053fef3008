namespace Gameplay.NPC.AI
{
    /// <summary>
    /// How NPC timings move with their global level: not at all, faster or slower.
    /// </summary>
    public enum ENPCProgressionType
    {
        DoNotChange,
        Increase,
        Decrease
    }
}
