using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;

namespace UI
{
    /// <summary>
    /// The game's string tables by the part of the UI they serve.
    /// </summary>
    public static class Tables
    {
        public static class LocalizationTables
        {
            /// <summary>
            /// The missions' names and texts ("ui-mission-{sector id}-name").
            /// </summary>
            public static StringTable uiMissions => LocalizationSettings.StringDatabase.GetTable("UI_Missions");
        }
    }
}
