using UnityEngine.UIElements;

/// <summary>
/// Localizes a dropdown: its label, and its choices as they are shown, while the choices
/// themselves stay the keys.
/// </summary>
public class DropdownLocalizator : VELocalizator<DropdownField>
{
    private string _labelKey;

    public override void Setup()
    {
        _labelKey ??= LocalizationTags.GetLocalizationKey(ve.label);
    }

    public override void Localize()
    {
        if (!string.IsNullOrEmpty(_labelKey))
        {
            ve.label = Translate(_labelKey);
        }
        ve.formatListItemCallback = Translate;
        ve.formatSelectedValueCallback = Translate;
    }

    /// <summary>
    /// The table's entry for the key; the key itself when the table has none.
    /// </summary>
    public string Translate(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return key;
        }
        if (key.StartsWith(TableUtility.TAG_NO_LOCALIZE))
        {
            return key.Substring(TableUtility.TAG_NO_LOCALIZE.Length);
        }
        var entry = GetTableEntry(key);
        string localized = localizator?.GetLocalised(entry.Item1, entry.Item2);
        return string.IsNullOrEmpty(localized) ? entry.Item2 : localized;
    }
}
