/// <summary>
/// Names of the star tree's items.
/// </summary>
public static class StarTreeItemExtensions
{
    /// <summary>
    /// The trait's name as its asset is known; empty for no trait.
    /// </summary>
    public static string SearchTraitAsOf(GUIDUnion trait)
    {
        return trait == null ? string.Empty : trait.ToResourceName();
    }
}
