using System.Collections.Generic;

namespace UI.ObjectMarker
{
    /// <summary>
    /// The player's settings as the markers read them: MarkerToggles holds which marker types are
    /// shown.
    /// </summary>
    public class SettingsHolder
    {
        public static readonly SettingsHolder Instance = new SettingsHolder();

        public readonly MarkerToggleSettings MarkerToggles = new MarkerToggleSettings();

        /// <summary>
        /// The marker toggles of the settings: each marker type (by its value) is shown unless
        /// unchecked; structures and hostile defects have their own switches.
        /// </summary>
        public class MarkerToggleSettings
        {
            public readonly HashSet<int> Unchecked = new HashSet<int>();
            public bool HideStructures;
            public bool ShowHostileDefects = true;
            /// <summary>The network id of the defect the player picked.</summary>
            public int SelectedDefect;

            public bool ShouldDisplayAsChecked(int index)
            {
                return !Unchecked.Contains(index);
            }
        }
    }
}
