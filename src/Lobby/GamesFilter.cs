using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Masks words the game does not show in player-chosen names.
/// </summary>
public static class GamesFilter
{
    /// <summary>
    /// The words masked, lower case.
    /// </summary>
    public static readonly HashSet<string> BlockedWords = new HashSet<string>();

    /// <summary>
    /// Each blocked word (whole word, any case) becomes asterisks of its length.
    /// </summary>
    public static string MaskProfanity(string text)
    {
        if (string.IsNullOrEmpty(text) || BlockedWords.Count == 0)
            return text;

        return Regex.Replace(text, @"\w+", match => BlockedWords.Contains(match.Value.ToLowerInvariant()) ? new string('*', match.Value.Length) : match.Value);
    }
}
