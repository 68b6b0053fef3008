using System;
using System.Collections.Generic;
using SYSALIN.Space;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Provides one marker for every orbit object in the scene, made when asked to look for them.
    /// New markers are only made while CanAddNewMarkers is set.
    /// </summary>
    public class OrbitObjectMarkerData : IMarkerProvider
    {
        public readonly Dictionary<OrbitObject, OrbitObjectMarker> markers = new Dictionary<OrbitObject, OrbitObjectMarker>();

        public event Action<ObjectMarkerData> OnMarkerAdded;
        public event Action<ObjectMarkerData> OnMarkerRemoved;

        public bool CanAddNewMarkers { get; set; } = true;

        public List<ObjectMarkerData> Data { get; set; }

        public List<ObjectMarkerData> GetMarkers()
        {
            return new List<ObjectMarkerData>(markers.Values);
        }

        /// <summary>
        /// Makes a marker for each orbit object that has none yet.
        /// </summary>
        public void CheckForAllOrbitObjects()
        {
            if (!CanAddNewMarkers)
                return;

            foreach (OrbitObject obj in UnityEngine.Object.FindObjectsOfType<OrbitObject>())
            {
                if (obj == null || markers.ContainsKey(obj))
                    continue;

                var marker = new OrbitObjectMarker();
                marker.Initialize(obj);
                markers.Add(obj, marker);
                Data?.Add(marker);
                OnMarkerAdded?.Invoke(marker);
            }
        }

        public void Clear()
        {
            foreach (OrbitObjectMarker marker in new List<OrbitObjectMarker>(markers.Values))
            {
                Data?.Remove(marker);
                OnMarkerRemoved?.Invoke(marker);
            }

            markers.Clear();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
