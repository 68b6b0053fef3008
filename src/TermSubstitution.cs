using System.Collections.Generic;

/// <summary>
/// Game terms written into texts as [[Key]], replaced by the term's display name.
/// </summary>
public static class TermSubstitution
{
    /// <summary>
    /// The display name of each term, by key.
    /// </summary>
    public static readonly Dictionary<string, string> Terms = new Dictionary<string, string>();

    /// <summary>
    /// The text with every [[Key]] of a known term replaced by its display name; unknown terms
    /// stay as written.
    /// </summary>
    public static string TermSubstitute(this string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        foreach (KeyValuePair<string, string> term in Terms)
        {
            text = text.Replace("[[" + term.Key + "]]", term.Value);
        }

        return text;
    }
}
