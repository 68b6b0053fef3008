using System.Collections.Generic;
using UnityEngine.UIElements;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Keeps the marker elements of the tactical view, one per marker data, under its container.
    /// Registered in the UI directory while it exists.
    /// </summary>
    public class TacticalSceneViewManager
    {
        /// <summary>
        /// True while the tactical view is open.
        /// </summary>
        public bool isActive;

        public VisualElement container = new VisualElement();
        public readonly Dictionary<ObjectMarkerData, MarkerVE> markers = new Dictionary<ObjectMarkerData, MarkerVE>();

        public TacticalSceneViewManager()
        {
            Core.Directory.Register(this);
        }

        /// <summary>
        /// Makes the element for the data unless it has one already; visible says whether it
        /// shows at once and showHealthBar whether its health bar does.
        /// </summary>
        public void AddObjectMarker(ObjectMarkerData data, bool visible, bool showHealthBar)
        {
            if (data == null || markers.ContainsKey(data))
                return;

            var ve = new MarkerVE
            {
                Data = data,
                data = data,
            };
            ve.IsVisible = visible;
            markers.Add(data, ve);
            container.Add(ve);
            ve.ShowHealthBar(showHealthBar);
        }

        public MarkerVE GetMarker(ObjectMarkerData data)
        {
            return data != null && markers.TryGetValue(data, out MarkerVE ve) ? ve : null;
        }

        /// <summary>
        /// Takes the data's element off the view and forgets the data.
        /// </summary>
        public void RemoveObjectMarker(ObjectMarkerData data)
        {
            MarkerVE ve = GetMarker(data);
            if (ve != null)
                ve.RemoveFromHierarchy();

            if (data != null)
                markers.Remove(data);
        }

        /// <summary>
        /// Takes the element off the view; with destroy its data is forgotten as well, so a later
        /// add makes a new element.
        /// </summary>
        public void RemoveObjectMarker(BaseMarkerVE marker, bool destroy)
        {
            if (marker == null)
                return;

            marker.RemoveFromHierarchy();

            if (!destroy)
                return;

            ObjectMarkerData key = null;
            foreach (var pair in markers)
            {
                if (pair.Value == marker)
                {
                    key = pair.Key;
                    break;
                }
            }

            if (key != null)
                markers.Remove(key);
        }
    }
}
