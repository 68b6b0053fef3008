using System.Collections.Generic;
using TMPro;

namespace Code.UI.Localization
{
    /// <summary>
    /// Replaces placeholder tags in a text component.
    /// </summary>
    public static class TMPTextTagExtensions
    {
        /// <summary>
        /// Replaces every occurrence of each tag (the key, e.g. "{TOTAL_GAMES_SCORED}") in the
        /// text with its value.
        /// </summary>
        public static void ReplaceTags(this TMP_Text text, Dictionary<string, string> tags)
        {
            if (text == null || tags == null || string.IsNullOrEmpty(text.text))
            {
                return;
            }

            var result = text.text;
            foreach (var tag in tags)
            {
                if (!string.IsNullOrEmpty(tag.Key))
                {
                    result = result.Replace(tag.Key, tag.Value ?? string.Empty);
                }
            }

            text.text = result;
        }
    }
}
