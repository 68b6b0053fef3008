/// <summary>
/// Marks used in texts that name localization table entries.
/// </summary>
public static class TableUtility
{
    /// <summary>
    /// A text starting with this is shown as it is, not looked up.
    /// </summary>
    public const string TAG_NO_LOCALIZE = "!";

    /// <summary>
    /// Separates the table from the key in "Table/Key".
    /// </summary>
    public const char TABLE_SEPARATOR = '/';
}
