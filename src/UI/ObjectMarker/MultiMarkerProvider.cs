using System;
using System.Collections.Generic;
using SYSALIN.Network;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Base of the marker providers where one key, such as a mission, owns several markers. Removing
    /// a key removes each of its markers one by one through RemoveMarkerSingle.
    /// </summary>
    public abstract class MultiMarkerProvider<TKey> : IMarkerProvider, IDisposable
    {
        public readonly Dictionary<TKey, List<ObjectMarkerData>> markers = new Dictionary<TKey, List<ObjectMarkerData>>();

        /// <summary>
        /// The provider's subscriptions, all removed when it is disposed.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

        public event Action<ObjectMarkerData> OnMarkerAdded;
        public event Action<ObjectMarkerData> OnMarkerRemoved;

        public bool CanAddNewMarkers { get; set; } = true;

        public List<ObjectMarkerData> Data { get; set; }

        public List<ObjectMarkerData> GetMarkers()
        {
            var all = new List<ObjectMarkerData>();
            foreach (List<ObjectMarkerData> owned in markers.Values)
                all.AddRange(owned);
            return all;
        }

        /// <summary>Adds a marker under its key unless new markers are off.</summary>
        public void AddMarker(TKey key, ObjectMarkerData marker)
        {
            if (!CanAddNewMarkers)
                return;
            if (!markers.TryGetValue(key, out List<ObjectMarkerData> owned))
                markers[key] = owned = new List<ObjectMarkerData>();
            owned.Add(marker);
            OnMarkerAdded?.Invoke(marker);
        }

        public virtual void RemoveMarker(TKey key)
        {
            if (!markers.TryGetValue(key, out List<ObjectMarkerData> owned))
                return;
            foreach (ObjectMarkerData marker in owned.ToArray())
                RemoveMarkerSingle(key, marker);
            markers.Remove(key);
        }

        public virtual void RemoveMarkerSingle(TKey key, ObjectMarkerData marker)
        {
            if (markers.TryGetValue(key, out List<ObjectMarkerData> owned) && owned.Remove(marker))
                OnMarkerRemoved?.Invoke(marker);
        }

        public virtual void Clear()
        {
            foreach (TKey key in new List<TKey>(markers.Keys))
                RemoveMarker(key);
        }

        public virtual void Dispose()
        {
            _listeners.UnsubscribeAll();
        }
    }
}
