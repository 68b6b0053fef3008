using System.Collections.Generic;
using PlatformAbstractionLayer;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The icon of each platform, as registered by the code that loads them.
    /// </summary>
    public static class PlatformIcons
    {
        /// <summary>
        /// The icon for each platform and language code; the empty code is the icon for every language.
        /// </summary>
        public static readonly Dictionary<(Platform, string), Texture2D> Icons = new Dictionary<(Platform, string), Texture2D>();

        /// <summary>
        /// The platform's icon for the selected language, else its icon for every language, else null.
        /// </summary>
        public static Texture2D GetPlatformIconForCurrentLanguage(this Platform platform)
        {
            var language = UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocale?.Identifier.Code ?? string.Empty;
            if (Icons.TryGetValue((platform, language), out var icon))
                return icon;
            return Icons.TryGetValue((platform, string.Empty), out icon) ? icon : null;
        }
    }
}
