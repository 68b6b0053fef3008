using UnityEngine.UIElements;

/// <summary>
/// Localizes a text element: its text as first found is the key (optionally "Table/Key"), and
/// is replaced by the table's entry, or by a key hint icon when it begins with a key binding.
/// </summary>
public class TextELocalizator : VELocalizator<TextElement>
{
    private string _source;

    /// <summary>
    /// Keeps the element's text as first found, the key it is localized from each time.
    /// </summary>
    public override void Setup()
    {
        _source ??= LocalizationTags.GetLocalizationKey(ve.text);
    }

    public override void Localize()
    {
        if (string.IsNullOrEmpty(_source))
        {
            return;
        }
        if (_source.StartsWith(TableUtility.TAG_NO_LOCALIZE))
        {
            ve.text = _source.Substring(TableUtility.TAG_NO_LOCALIZE.Length);
            return;
        }
        if (TrySetIcon(ve, _source))
        {
            return;
        }
        CheckForKeybind(ve, _source);
        var entry = GetTableEntry(_source);
        string localized = localizator?.GetLocalised(entry.Item1, entry.Item2);
        ve.text = string.IsNullOrEmpty(localized) ? entry.Item2 : localized;
    }
}
