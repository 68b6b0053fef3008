using UnityEngine.Localization;

public partial class DefaultableLocalizedString
{
    /// <summary>
    /// The plain text when the string has no localized entry; null while it is a localized
    /// reference.
    /// </summary>
    public string Value => _string == null || _string.IsEmpty ? _fallbackString : null;

    /// <summary>
    /// A new text that looks up the given entry and falls back to this text's fallback, so it is
    /// resolved afresh for the current locale.
    /// </summary>
    public DefaultableLocalizedString GetDefaultable(LocalizedString localizedString)
    {
        return new DefaultableLocalizedString(_fallbackString, localizedString);
    }
}
