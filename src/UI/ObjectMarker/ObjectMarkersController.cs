using System.Collections.Generic;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Lists markers that are not tied to an orbit object with the scene's marker repository, and
    /// keeps when each one is to be shown.
    /// </summary>
    public static class ObjectMarkersController
    {
        /// <summary>
        /// When a marker is shown.
        /// </summary>
        public enum DisplayAt
        {
            Always
        }

        public static readonly Dictionary<ObjectMarkerData, DisplayAt> displayModes = new Dictionary<ObjectMarkerData, DisplayAt>();

        /// <summary>
        /// Lists the marker; without a repository in the scene it is only kept here.
        /// </summary>
        public static void AddMarker(ObjectMarkerData marker, DisplayAt displayAt)
        {
            if (marker == null) return;
            displayModes[marker] = displayAt;
            ObjectMarkerRepository.Instance?.Add(marker);
        }

        public static void RemoveMarker(ObjectMarkerData marker)
        {
            if (marker == null) return;
            displayModes.Remove(marker);
            ObjectMarkerRepository.Instance?.Remove(marker);
        }
    }
}
