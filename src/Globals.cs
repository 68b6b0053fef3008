/// <summary>
/// Values the fabricator uses everywhere.
/// </summary>
public static class Globals
{
    /// <summary>
    /// The alloy an item gives back when its own recycle value is not known.
    /// </summary>
    public static int _defaultRecycleValue = 1;
}
