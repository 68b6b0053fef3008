using System;
using System.Collections.Generic;
using UnityEngine;
using SYSALIN.Space;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Base of the marker providers that give one marker to each object of type T. The repository
    /// creates providers with no arguments and reads their markers; a provider adds no marker while
    /// CanAddNewMarkers is off, and disposing it removes every marker it made.
    /// </summary>
    public abstract partial class MarkerProvider<T> : IMarkerProvider, IDisposable
    {
        public readonly Dictionary<T, OrbitObjectMarker> markers = new Dictionary<T, OrbitObjectMarker>();
        public readonly Dictionary<int, OrbitObjectMarker> markersById = new Dictionary<int, OrbitObjectMarker>();

        public event Action<ObjectMarkerData> OnMarkerAdded;
        public event Action<ObjectMarkerData> OnMarkerRemoved;

        public bool CanAddNewMarkers { get; set; } = true;

        public List<ObjectMarkerData> Data { get; set; }

        public List<ObjectMarkerData> GetMarkers()
        {
            return new List<ObjectMarkerData>(markers.Values);
        }

        /// <summary>
        /// The marker of the object's OrbitObject, made and initialized the first time it is asked
        /// for. Null for an object without one, or for a new marker while new markers are off.
        /// </summary>
        public OrbitObjectMarker GetObjectMarker(GameObject gameObject)
        {
            OrbitObject orbitObject = gameObject != null ? gameObject.GetComponent<OrbitObject>() : null;
            if (orbitObject == null || !(orbitObject is T key))
                return null;
            if (markers.TryGetValue(key, out OrbitObjectMarker marker))
                return marker;
            if (!CanAddNewMarkers)
                return null;

            marker = new OrbitObjectMarker();
            marker.Initialize(orbitObject);
            markers.Add(key, marker);
            OnMarkerAdded?.Invoke(marker);
            return marker;
        }

        public void ClearMarkers()
        {
            foreach (OrbitObjectMarker marker in markers.Values)
            {
                OnMarkerRemoved?.Invoke(marker);
                marker.Dispose();
            }
            markers.Clear();
            markersById.Clear();
        }

        public virtual void Clear()
        {
            ClearMarkers();
        }

        public virtual void Dispose()
        {
            _listeners.UnsubscribeAll();
        }
    }
}
