using System.Text.RegularExpressions;
using UnityEngine.UIElements;

/// <summary>
/// The tags that mark UI texts for localization, "%localizationbank(Key)" and "%keybank(Name)",
/// and the key hint icon a text element can show instead of its text.
/// </summary>
public static class LocalizationTags
{
    public const string IconActiveClass = "key-hint--icon";

    private static readonly Regex LocalizationBankRegex = new Regex(@"%localizationbank\(([^)]+)\)");

    /// <summary>
    /// Whether the element's text carries a localization or key hint tag.
    /// </summary>
    public static bool HasLocalizationTag(this VisualElement element)
    {
        string text = element switch
        {
            TextElement textElement => textElement.text,
            DropdownField dropdown => dropdown.label,
            _ => null
        };
        return !string.IsNullOrEmpty(text) && (LocalizationBankRegex.IsMatch(text) || Regex.IsMatch(text, UIUtility.KeyRegex));
    }

    /// <summary>
    /// The key a "%localizationbank(Key)" text names; the text itself when it has no such tag.
    /// </summary>
    public static string GetLocalizationKey(string text)
    {
        if (string.IsNullOrEmpty(text)) return text;
        var match = LocalizationBankRegex.Match(text);
        return match.Success ? match.Groups[1].Value : text;
    }

    public static void SetIconActive(this TextElement textElement, bool active)
    {
        textElement.EnableInClassList(IconActiveClass, active);
    }

    /// <summary>
    /// Shows the key hint icon of the type ("code.version") as the element's text.
    /// </summary>
    public static void SetIconType(this TextElement textElement, string iconType)
    {
        textElement.text = $"<sprite name={iconType}.1>";
    }
}
