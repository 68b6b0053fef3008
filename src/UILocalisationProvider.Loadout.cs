/// <summary>
/// The provider as the loadout terminal reads it: ready once its table is loaded.
/// </summary>
public partial class UILocalizationProvider
{
    /// <summary>
    /// This provider once its table is loaded; null before.
    /// </summary>
    public UILocalizationProvider Localization => table != null ? this : null;

    public bool loadoutTranslationFinished => table != null;

    /// <summary>
    /// The entry's text in this provider's table, or the key itself when it has none.
    /// </summary>
    public string GetLocalizedString(string key)
    {
        string value = table != null ? GetLocalised(key) : null;
        return string.IsNullOrEmpty(value) ? key : value;
    }
}
