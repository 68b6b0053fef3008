using System;
using Code.Utilities.Attributes;
using UnityEngine;
using UnityEngine.Localization;
using System.Text.RegularExpressions;

[Serializable]
public partial class DefaultableLocalizedString
{
    public static bool ShowLocTag = false;
    public static bool ShowFallbackTag = false;

    [RichString] [SerializeField] [TextArea(1, 15)]
    public string _fallbackString;
    [SerializeField] [RichLocalizedString]
    public LocalizedString _string;

    //Since language SHOULD change relatively infrequently, we store the cleaned up strings, rather than recalc each time requested
    public string _cleanedString = null;

    public DefaultableLocalizedString()
    {
    }

    /// <summary>
    /// A text with its own fallback that keeps the given table entry.
    /// </summary>
    public DefaultableLocalizedString(string fallbackString, LocalizedString localizedString)
    {
        _fallbackString = fallbackString;
        _string = localizedString ?? new LocalizedString();
    }

    /// <summary>
    /// The table entry this text is looked up by.
    /// </summary>
    public LocalizedString localizedHash => _string;

    public string FallBackString { get => _fallbackString; set => _fallbackString = value; }
    public LocalizedString LocalizedStr { get => _string; }
    /// <summary>
    /// An empty LocalizedString falls back to the serialized text. Otherwise GetLocalizedString resolves the
    /// entry for the current locale.
    /// </summary>
    public string String { get => _string.IsEmpty ? FallBackString : _string.GetLocalizedString(); }
    public string FallbackString => FallBackString;

    /// <summary>
    /// True when there is something to show: a localized entry or a fallback text.
    /// </summary>
    public bool IsValid => (_string != null && !_string.IsEmpty) || !string.IsNullOrEmpty(_fallbackString);
    /// <summary>
    /// The text the string falls back to, as written in the asset.
    /// </summary>
    public string Default => FallBackString;

    /// <summary>
    /// Filled into the "{0}" placeholder of the text by GetLocalizedString.
    /// </summary>
    public string replacementVariable;

    /// <summary>
    /// The table and entry the localized string is read from, as text; empty while no localized
    /// string is set.
    /// </summary>
    public string localizationTable => _string == null ? string.Empty : _string.TableReference.ToString();
    public string localizationKey => _string == null ? string.Empty : _string.TableEntryReference.ToString();

    /// <summary>
    /// The entry key the text is translated under, or the fallback text while there is none.
    /// </summary>
    public string TranslationKey => _string == null || _string.IsEmpty ? FallBackString : localizationKey;

    public void SetReplacementVariable(string value)
    {
        replacementVariable = value;
    }

    public string GetLocalizedString()
    {
        var text = String;
        return replacementVariable == null || text == null ? text : text.Replace("{0}", replacementVariable);
    }
    /// <summary>
    /// Strips anything between angle brackets, lazily, so "&lt;b&gt;Hi&lt;/b&gt;" becomes "Hi".
    /// </summary>
    public string StringWithoutTags => Regex.Replace(String, "<.*?>", string.Empty);

    public string GetFallbackString()
    {
        return _fallbackString;
    }
}
