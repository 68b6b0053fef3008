using System.Text.RegularExpressions;

namespace UI.Codex
{
    /// <summary>
    /// Tidies codex texts written by hand: escaped and HTML line breaks become real ones, runs of
    /// more than one blank line become one, and the ends are trimmed.
    /// </summary>
    public static class CodexTextFormatting
    {
        public static string FormatText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            string result = text.Replace("\\n", "\n").Replace("\r\n", "\n");
            result = Regex.Replace(result, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            result = Regex.Replace(result, @"\n{3,}", "\n\n");
            return result.Trim();
        }
    }
}
