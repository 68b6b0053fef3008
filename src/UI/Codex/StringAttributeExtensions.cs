using System.Text;

/// <summary>
/// Turns free text such as a translation key into a string usable as an element name or a
/// UXML attribute value.
/// </summary>
public static class StringAttributeExtensions
{
    /// <summary>
    /// Lower case, with every run of characters other than letters, digits, '-' and '_' made one
    /// '-'; null gives an empty string.
    /// </summary>
    public static string GetAttributeString(this string text)
    {
        if (string.IsNullOrEmpty(text))
            return string.Empty;

        var builder = new StringBuilder(text.Length);
        bool lastWasDash = false;
        foreach (char c in text.Trim())
        {
            if (char.IsLetterOrDigit(c) || c == '_' || c == '-')
            {
                builder.Append(char.ToLowerInvariant(c));
                lastWasDash = c == '-';
            }
            else if (!lastWasDash)
            {
                builder.Append('-');
                lastWasDash = true;
            }
        }

        return builder.ToString();
    }
}
