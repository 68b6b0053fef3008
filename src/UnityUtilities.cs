/// <summary>
/// Helpers between asset ids and the engine's resources.
/// </summary>
public static class UnityUtilities
{
    /// <summary>
    /// The name the asset with this id is loaded under.
    /// </summary>
    public static string GetResourceName(GUIDUnion guid) => guid.ToResourceName();
}
