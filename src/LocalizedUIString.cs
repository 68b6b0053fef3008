using UnityEngine.Localization.Settings;

/// <summary>
/// A key of the default string table with the text to show when the table has nothing for it.
/// </summary>
public class LocalizedUIString
{
    public readonly string Key;
    public readonly string Fallback;

    public LocalizedUIString(string key, string fallback)
    {
        Key = key;
        Fallback = fallback;
    }

    /// <summary>
    /// The key's text in the selected locale, or the fallback when there is none.
    /// </summary>
    public string GetLocalizedString()
    {
        string text = LocalizationSettings.StringDatabase?.GetLocalizedString(Key);
        return string.IsNullOrEmpty(text) ? Fallback : text;
    }
}
