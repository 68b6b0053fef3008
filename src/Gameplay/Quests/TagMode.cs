namespace Gameplay.Quests
{
    /// <summary>
    /// How the dynamic asset loader treats an asset that lacks one of the tags asked for.
    /// </summary>
    public enum TagMode
    {
        /// <summary>Such an asset is left out of the result.</summary>
        IGNORE_ON_MISSING
    }
}
