namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// Prepares subtitle text for display.
    /// </summary>
    public static class SubtitleEditorController
    {
        /// <summary>
        /// The text with written line breaks ("\n") turned into real ones, and without surrounding
        /// whitespace; empty for null.
        /// </summary>
        public static string ProcessFloatingText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            return text.Replace("\\n", "\n").Trim();
        }
    }
}
