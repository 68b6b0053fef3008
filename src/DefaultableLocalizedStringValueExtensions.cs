/// <summary>
/// The text a defaultable string shows now.
/// </summary>
public static class DefaultableLocalizedStringValueExtensions
{
    /// <summary>
    /// The localized text with its "{0}" filled in, or the fallback text; null for no string.
    /// </summary>
    public static string ToValue(this DefaultableLocalizedString text)
    {
        return text?.GetLocalizedString();
    }
}
