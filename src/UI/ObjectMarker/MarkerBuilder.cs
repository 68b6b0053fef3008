using System;
using System.Collections.Generic;
using UnityEngine.UIElements;

namespace UI.ObjectMarker.MarkerBuilder
{
    /// <summary>
    /// Sets up the look of orbit object marker elements from the size configured for their
    /// marker type. It holds no markers of its own.
    /// </summary>
    public class MarkerBuilder : IMarkerProvider
    {
        public event Action<ObjectMarkerData> OnMarkerAdded;
        public event Action<ObjectMarkerData> OnMarkerRemoved;

        public bool CanAddNewMarkers { get; set; } = true;

        public List<ObjectMarkerData> Data { get; set; }

        /// <summary>
        /// Size of the marker element by marker type; types left out keep their size.
        /// </summary>
        public readonly Dictionary<ObjectMarkerData.EMarkerType, float> BaseScales = new Dictionary<ObjectMarkerData.EMarkerType, float>();

        public List<ObjectMarkerData> GetMarkers() => new List<ObjectMarkerData>();

        public void UpdateMarkerVEVisuals(OrbitObjectMarkerVE ve)
        {
            if (ve == null || ve.Marker == null)
                return;

            if (BaseScales.TryGetValue(ve.Marker.MarkerType, out float scale))
                ve.style.scale = new StyleScale(new Scale(new UnityEngine.Vector2(scale, scale)));

            ve.EnableInClassList(ve.Marker.MarkerType.ToString(), true);
        }

        public void Clear()
        {
            BaseScales.Clear();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
