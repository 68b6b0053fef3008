using UnityEngine.UIElements;

/// <summary>
/// Shows a defaultable text on a label.
/// </summary>
public static class DefaultableLocalizedStringLabelExtensions
{
    /// <summary>
    /// Sets the label's text from the string's translation key.
    /// </summary>
    public static void TranslateTo(this DefaultableLocalizedString text, TextElement label)
    {
        label.SetTranslatedText(text.TranslationKey);
    }
}
