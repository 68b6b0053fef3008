/*
 * A ScriptableObject asset of per-key tooltip strings. Refresh copies them into the static
 * Tooltips dictionary, which all instances and readers share.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UIElements;

namespace UI.Settings
{
    [UnityEngine.CreateAssetMenu(menuName = "ScriptableObjects/UI/SettingsTooltipsList")]
    public class SettingsTooltipsList : ScriptableObject
    {
        [System.Serializable]
        public class SettingTooltip
        {
            public string Key;
            public DefaultableLocalizedString TooltipText;
            public bool AlternativePS5Tooltip;
            public DefaultableLocalizedString PS5Tooltip;
        }

        [SerializeField]
        public List<SettingTooltip> TooltipsList;

        public static Dictionary<string, DefaultableLocalizedString> Tooltips = new();

        public void Refresh()
        {
            if (TooltipsList == null)
                return;

            // The dictionary is reused and emptied when present, so readers holding it see the
            // refill.
            if (Tooltips == null)
                Tooltips = new Dictionary<string, DefaultableLocalizedString>();
            else
                Tooltips.Clear();

            foreach (var t in TooltipsList)
            {
                // Entries with no key or empty tooltip text are skipped, and the first entry for a
                // key wins over later duplicates.
                if(string.IsNullOrEmpty(t.Key))
                    continue;

                if(string.IsNullOrEmpty(t.TooltipText.String))
                    continue;

                if(Tooltips.ContainsKey(t.Key)) continue;

                Tooltips.Add(t.Key, t.TooltipText);

                // Keys with a PlayStation variant get a second entry under the key plus
                // "_Playstation_"; for example, key Brightness also adds Brightness_Playstation_
                // with the PS5 text.
                if (t.AlternativePS5Tooltip)
                    Tooltips.Add(t.Key + "_Playstation_", t.PS5Tooltip);
            }
        }
    }
}
