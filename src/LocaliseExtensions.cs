using UnityEngine.Localization.Settings;

/// <summary>
/// Looks a key up in a named string table of the current locale.
/// </summary>
public static class LocaliseExtensions
{
    public static string Localise(this string key, string table)
    {
        return LocalizationSettings.StringDatabase.GetLocalizedString(table, key);
    }
}
