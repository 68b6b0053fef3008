using UnityEngine.Localization;

namespace ResourceAssets
{
    /// <summary>
    /// Plain text in and out of the localisable strings of context info.
    /// </summary>
    public static class DefaultableLocalizedStringExtensions
    {
        /// <summary>Sets plain text, which from then on stands in place of any localised entry.</summary>
        public static void SetRaw(this DefaultableLocalizedString text, string raw)
        {
            text._string = new LocalizedString();
            text._cleanedString = null;
            text.FallBackString = raw;
        }

        /// <summary>The localised entry where one is set, else the plain text; empty for none.</summary>
        public static string Get(this DefaultableLocalizedString text)
        {
            if (text == null)
            {
                return string.Empty;
            }

            return text.LocalizedStr == null ? text.FallBackString ?? string.Empty : text.String ?? string.Empty;
        }

        /// <summary>The text shown now (see Get).</summary>
        public static string GetString(this DefaultableLocalizedString text)
        {
            return text.Get();
        }

        /// <summary>The key a translating label looks the text up by.</summary>
        public static string GetDefaultableLocalizedKey(this DefaultableLocalizedString text)
        {
            return text == null ? string.Empty : text.TranslationKey;
        }

        /// <summary>The key the header of the asset is translated under; null for no asset.</summary>
        public static string GetLocalizationKey(this IResourceAssetContextInfo info)
        {
            return info == null ? null : LocalizationTags.GetLocalizationKey(info.HeaderText);
        }
    }
}
