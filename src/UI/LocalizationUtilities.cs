using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

namespace UI
{
    /// <summary>
    /// The player's language as the HUD follows it.
    /// </summary>
    public static class LocalizationUtilities
    {
        private static ObservableValue<Locale> s_ActiveLocale;

        /// <summary>
        /// The selected locale; changes when the localization settings select another.
        /// </summary>
        public static ObservableValue<Locale> ActiveLocale
        {
            get
            {
                if (s_ActiveLocale == null)
                {
                    s_ActiveLocale = new ObservableValue<Locale>(LocalizationSettings.SelectedLocale);
                    LocalizationSettings.SelectedLocaleChanged += locale => s_ActiveLocale.Value = locale;
                }

                return s_ActiveLocale;
            }
        }
    }
}
