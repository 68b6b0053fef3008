/// <summary>
/// Reads the table and key out of a text written "Table/Key".
/// </summary>
public static class NamesUtility
{
    /// <summary>
    /// The table the text names; null when it names none.
    /// </summary>
    public static string GetTableFromString(string text)
    {
        if (string.IsNullOrEmpty(text)) return null;
        int separator = text.IndexOf(TableUtility.TABLE_SEPARATOR);
        return separator > 0 ? text.Substring(0, separator) : null;
    }

    /// <summary>
    /// The key part of "Table/Key", or the table part when table is set; the whole text when it
    /// names no table.
    /// </summary>
    public static string GetKeyFromValue(string text, bool table)
    {
        if (string.IsNullOrEmpty(text)) return text;
        int separator = text.IndexOf(TableUtility.TABLE_SEPARATOR);
        if (separator <= 0) return text;
        return table ? text.Substring(0, separator) : text.Substring(separator + 1);
    }
}
