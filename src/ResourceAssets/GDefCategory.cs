namespace ResourceAssets
{
    /// <summary>
    /// The categories the game's definitions are grouped in, one collection each.
    /// </summary>
    public enum GDefCategory
    {
        ACHIEVEMENTS,
        PRODUCTS,
        QUESTS,
    }
}
