namespace Client
{
    /// <summary>
    /// One look an item can have, by its number among the item's looks.
    /// </summary>
    public interface IAppearance
    {
        int AppearanceIndex { get; }
    }
}
