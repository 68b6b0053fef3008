using System.Text.RegularExpressions;
using UnityEngine.Localization.Settings;

/// <summary>
/// Puts the localized text in place of the term keys a string holds ("#Fabricator_Error_NoCrate").
/// </summary>
public static class TermSubstitution
{
    /// <summary>
    /// A term key: '#', a letter, and a name with at least one underscore, so colour codes such
    /// as "#EC1E24FF" are left alone.
    /// </summary>
    private static readonly Regex TermPattern = new Regex(@"#[A-Za-z][A-Za-z0-9]*_[A-Za-z0-9_]*");

    /// <summary>
    /// The text with each term key replaced by its entry in the default string table.
    /// </summary>
    public static string TermSubstitute(this string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        string table = LocalizationSettings.StringDatabase.DefaultTable;
        return TermPattern.Replace(text, match => match.Value.GetLocalized(table));
    }
}
