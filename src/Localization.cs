/// <summary>
/// Text of the menus by key, from the game's UI string table.
/// </summary>
public static class Localization
{
    public const string Table = "UI";

    /// <summary>
    /// The key's text in the player's language; the key itself when the table has no entry.
    /// </summary>
    public static string GetText(string key)
    {
        if (string.IsNullOrEmpty(key))
            return key;

        string text = key.GetLocalized(Table);
        return string.IsNullOrEmpty(text) ? key : text;
    }

    /// <summary>
    /// The key's text from the given string table in the player's language; the key itself
    /// when the table has no entry.
    /// </summary>
    public static string GetStringFromComponent(string table, string key)
    {
        if (string.IsNullOrEmpty(key))
            return key;

        string text = key.GetLocalized(string.IsNullOrEmpty(table) ? Table : table);
        return string.IsNullOrEmpty(text) ? key : text;
    }
}
