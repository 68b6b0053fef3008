using System.Collections.Generic;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Saved values of the game: the texts of the current language by key.
    /// </summary>
    public class SaveValue
    {
        public readonly Dictionary<string, string> languageTexts = new Dictionary<string, string>();

        /// <summary>
        /// The key's text in the current language; the key itself without one.
        /// </summary>
        public string UseLanguage(string key)
        {
            return key != null && languageTexts.TryGetValue(key, out var text) ? text : key;
        }
    }
}
