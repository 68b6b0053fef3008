/*
 * Holds one news slot's entries per language plus a fallback, and picks the entry for the selected
 * locale.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Localization.Settings;
using Locale = UnityEngine.Localization.Locale;

namespace Client.Player.Interactions {
    [Serializable]
    public class OnlineNewsDataModel
    {
        /// <summary>
        /// Searched in order, and the first matching entry wins.
        /// </summary>
        public List<OnlineNewsInfo> Config;
        public OnlineNewsInfo Fallback;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OnlineNewsInfo MatchSelectedLocalization()
        {
            var active = LocalizationSettings.SelectedLocale;

            // if there is match -> return
            foreach (var news in Config ?? new List<OnlineNewsInfo>())
            {
                // A prefix match on the culture name, so lang "en" matches "en-US" and "en-GB". If
                // a list holds both "en" and "en-US", whichever comes first is returned.
                if (active.Identifier.CultureInfo.Name.StartsWith(news.lang))
                {
                    return news;
                }
            }

            // otherwise return fallback
            return Fallback;
        }
    }
}
