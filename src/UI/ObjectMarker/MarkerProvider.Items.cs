using System.Collections.Generic;
using SYSALIN.Network;

namespace UI.ObjectMarker
{
    /// <summary>
    /// The named events a provider listens to, and finding the marker made for an item.
    /// </summary>
    public abstract partial class MarkerProvider<T>
    {
        /// <summary>
        /// Handlers of named events; unsubscribed when the provider is disposed.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

        /// <summary>
        /// The marker made for the item, or null; markerId is the id it is stored under in
        /// byId, or -1 when it is not stored by id. Markers of every item kind are kept in the
        /// same maps, so the kind does not narrow the search.
        /// </summary>
        public OrbitObjectMarker GetMarkerForItem(EItemType itemType, T item, Dictionary<T, OrbitObjectMarker> byItem, Dictionary<int, OrbitObjectMarker> byId, out int markerId)
        {
            markerId = -1;
            if (item == null || !byItem.TryGetValue(item, out OrbitObjectMarker marker))
                return null;

            foreach (var entry in byId)
            {
                if (entry.Value == marker)
                {
                    markerId = entry.Key;
                    break;
                }
            }
            return marker;
        }
    }
}
