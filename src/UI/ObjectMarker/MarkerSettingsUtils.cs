using System.Collections.Generic;

namespace UI.ObjectMarker
{
    /// <summary>
    /// The player's marker settings: whose names are shown, by affiliation, and whether urgency
    /// markers are shown. Anything not set is shown.
    /// </summary>
    public static class MarkerSettingsUtils
    {
        public static readonly Dictionary<ObjectMarkerData.EAffiliation, bool> ShowPlayerNames = new Dictionary<ObjectMarkerData.EAffiliation, bool>();
        public static bool ShowUrgencyMarkers = true;

        public static bool GetShowPlayerNames(ObjectMarkerData.EAffiliation affiliation)
        {
            return !ShowPlayerNames.TryGetValue(affiliation, out bool show) || show;
        }

        public static bool GetShowUrgencyMarkers()
        {
            return ShowUrgencyMarkers;
        }
    }
}
