using System.Collections.Generic;
using UnityEngine.UIElements;

namespace UI.Settings
{
    /// <summary>
    /// Keeps the settings rows that show a tooltip. A row registers itself once it holds its
    /// setting, which then knows the row's tooltip key; Init refreshes the tooltip of every row
    /// whose setting is in the panel's list.
    /// </summary>
    public static class SettingsTooltipController
    {
        public static readonly List<SettingEntryVE> Entries = new List<SettingEntryVE>();

        public static void Register(SettingEntryVE entry)
        {
            if (entry == null)
            {
                return;
            }

            if (!Entries.Contains(entry))
            {
                Entries.Add(entry);
                entry.RegisterCallback<DetachFromPanelEvent>(_ => Entries.Remove(entry));
            }

            if (entry.setting != null)
            {
                entry.setting.cachedTooltipKey = TooltipKeyOf(entry);
            }

            entry.AddOrUpdateTooltip(TooltipKeyOf(entry));
        }

        public static void Init(List<ISetting> settings)
        {
            if (settings == null)
            {
                return;
            }

            foreach (var entry in Entries.ToArray())
            {
                if (entry.setting != null && settings.Contains(entry.setting))
                {
                    entry.AddOrUpdateTooltip(TooltipKeyOf(entry));
                }
            }
        }

        static string TooltipKeyOf(SettingEntryVE entry)
        {
            return string.IsNullOrEmpty(entry.TooltipSettingName) ? entry.settingName : entry.TooltipSettingName;
        }
    }
}
