namespace UI.Core
{
    /// <summary>
    /// The unit an element's size is given in: pixels or a percentage of its parent.
    /// </summary>
    public enum EVESizeMode
    {
        Absolute,
        Percent
    }
}
