using System.Text;

/// <summary>
/// Small text helpers for names and ids.
/// </summary>
public static class Token
{
    /// <summary>
    /// Each word with its first letter upper case and the rest lower case ("plasma RIFLE" gives
    /// "Plasma Rifle"); null gives an empty string.
    /// </summary>
    public static string CapitalCase(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        var result = new StringBuilder(text.Length);
        bool startOfWord = true;
        foreach (char c in text)
        {
            if (char.IsWhiteSpace(c) || c == '_' || c == '-')
            {
                startOfWord = true;
                result.Append(c);
                continue;
            }
            result.Append(startOfWord ? char.ToUpperInvariant(c) : char.ToLowerInvariant(c));
            startOfWord = false;
        }
        return result.ToString();
    }
}
