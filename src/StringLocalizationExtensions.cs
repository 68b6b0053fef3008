using UnityEngine.Localization.Settings;

/// <summary>
/// Looks a key up in the default string table of the current locale.
/// </summary>
public static class StringLocalizationExtensions
{
    /// <summary>
    /// The entry's text for the key, with the arguments filled into its placeholders.
    /// </summary>
    public static string Localize(this string key, params object[] args)
    {
        return LocalizationSettings.StringDatabase.GetLocalizedString(key, args);
    }
}
