using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Shows the markers of the marker repository on the cockpit screen, filtered by marker type:
    /// a marker is hidden while any of its type flags is hidden. Markers added later get the
    /// filter too. Also names the events that announce a threat to a marker and its end.
    /// </summary>
    public partial class ObjectMarkerViewer : MarkerPositioner
    {
        public const string ThreatIdentifiedForMarkerKey = "ObjectMarkerViewer.ThreatIdentifiedForMarker";
        public const string ThreatNoLongerForMarkerKey = "ObjectMarkerViewer.ThreatNoLongerForMarker";

        /// <summary>
        /// Icons markers fall back to, by the damage state of their object.
        /// </summary>
        public static MarkerDefaultAssets DefaultAssets = new MarkerDefaultAssets();

        /// <summary>
        /// The fallback icon set; each entry holds the texture drawn as the marker's background.
        /// </summary>
        [Serializable]
        public class MarkerDefaultAssets
        {
            public MarkerIcon IconUndamaged = new MarkerIcon();
            public MarkerIcon IconDamaged = new MarkerIcon();
            public MarkerIcon IconDestroyed = new MarkerIcon();
        }

        [Serializable]
        public class MarkerIcon
        {
            public Texture2D Icon;
        }

        public ObjectMarkerData.EMarkerType _hiddenTypes = ObjectMarkerData.EMarkerType.None;
        /// <summary>The markers this viewer hid, so showing them again leaves other hiding alone.</summary>
        public readonly HashSet<ObjectMarkerData> _hiddenByFilter = new HashSet<ObjectMarkerData>();

        public void OnEnable()
        {
            if (ObjectMarkerRepository.Instance != null)
                ObjectMarkerRepository.Instance.OnMarkerAdded += ApplyFilter;
            ApplyFilterToAll();
        }

        public void OnDisable()
        {
            if (ObjectMarkerRepository.Instance != null)
                ObjectMarkerRepository.Instance.OnMarkerAdded -= ApplyFilter;
        }

        public void SetEnableAllMarkers(bool enable)
        {
            _hiddenTypes = ObjectMarkerData.EMarkerType.None;
            if (!enable)
            {
                foreach (ObjectMarkerData.EMarkerType type in Enum.GetValues(typeof(ObjectMarkerData.EMarkerType)))
                    _hiddenTypes |= type;
            }
            ApplyFilterToAll();
        }

        public void SetEnableSpecificMarkerTypes(List<ObjectMarkerData.EMarkerType> types)
        {
            foreach (ObjectMarkerData.EMarkerType type in types)
                _hiddenTypes &= ~type;
            ApplyFilterToAll();
        }

        public void SetDisableSpecificMarkerTypes(List<ObjectMarkerData.EMarkerType> types)
        {
            foreach (ObjectMarkerData.EMarkerType type in types)
                _hiddenTypes |= type;
            ApplyFilterToAll();
        }

        public bool IsHidden(ObjectMarkerData.EMarkerType type) => (type & _hiddenTypes) != 0;

        public void ApplyFilterToAll()
        {
            if (ObjectMarkerRepository.Instance == null)
                return;
            foreach (ObjectMarkerData marker in ObjectMarkerRepository.Instance.GetMarkers())
                ApplyFilter(marker);
        }

        public void ApplyFilter(ObjectMarkerData marker)
        {
            if (marker == null)
                return;
            if (IsHidden(marker.MarkerType))
            {
                if (!marker.MarkerHidden && _hiddenByFilter.Add(marker))
                    marker.MarkerHidden = true;
            }
            else if (_hiddenByFilter.Remove(marker))
            {
                marker.MarkerHidden = false;
            }
        }
    }
}
