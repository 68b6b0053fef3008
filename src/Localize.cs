using UnityEngine.Localization;

/// <summary>
/// Short form for reading a localized string's text in the selected locale.
/// </summary>
public static class Localize
{
    public static string Get(LocalizedString text)
    {
        return text == null ? string.Empty : text.GetLocalizedString();
    }
}
