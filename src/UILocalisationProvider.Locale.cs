using UnityEngine.Localization.Settings;

public partial class UILocalizationProvider
{
    /// <summary>
    /// The country part of the selected locale's code ("US" for "en-US"); the whole code when it
    /// names no country, null while no locale is selected.
    /// </summary>
    public string LocaleAsCountryCode
    {
        get
        {
            string code = LocalizationSettings.SelectedLocale?.Identifier.Code;
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }

            int dash = code.LastIndexOf('-');
            return dash >= 0 ? code.Substring(dash + 1).ToUpperInvariant() : code.ToUpperInvariant();
        }
    }
}
