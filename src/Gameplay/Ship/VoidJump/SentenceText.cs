/*
 * Keeps a template and a map from markers to text. Text is rebuilt on each read by replacing every
 * occurrence of each marker, and TextChanged is raised with the new text when a replacement is set
 * or actually removed.
 */
using System;
using System.Collections.Generic;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// A sentence whose markers are swapped for extra text while the replacements are set.
    /// </summary>
    [Serializable]
    public class SentenceText
    {
        public string Template = "";

        private readonly Dictionary<string, string> _extraReplacements = new Dictionary<string, string>();

        public event Action<string> TextChanged;

        public string Text
        {
            get
            {
                string text = Template ?? "";
                // Replacements run one after another on the result so far, so text inserted for
                // one marker can be matched by a later marker. Dictionary gives no guarantee about
                // the order.
                foreach (KeyValuePair<string, string> replacement in _extraReplacements)
                {
                    text = text.Replace(replacement.Key, replacement.Value);
                }

                return text;
            }
        }

        public void ApplyExtraReplacement(string marker, string replacement)
        {
            // Setting a marker again overwrites its replacement, and the event fires even when the
            // text is unchanged.
            _extraReplacements[marker] = replacement;
            TextChanged?.Invoke(Text);
        }

        public void RemoveExtraReplacement(string marker)
        {
            if (_extraReplacements.Remove(marker))
            {
                TextChanged?.Invoke(Text);
            }
        }
    }
}
