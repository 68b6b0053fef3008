/// <summary>
/// Patterns the UI texts are written with.
/// </summary>
public static class UIUtility
{
    /// <summary>
    /// A key hint in a text, "%keybank(Name)"; group 1 is the name.
    /// </summary>
    public const string KeyRegex = @"%keybank\(([^)]+)\)";
}
