using System;
using System.Collections.Generic;

namespace UI.ObjectMarker
{
    /// <summary>
    /// IDisposable, so providers can sit in using blocks; Clear is separate from Dispose.
    /// </summary>
    public interface IMarkerProvider : IDisposable
    {
        event Action<ObjectMarkerData> OnMarkerAdded;
        event Action<ObjectMarkerData> OnMarkerRemoved;
        List<ObjectMarkerData> GetMarkers();
        void Clear();

        bool CanAddNewMarkers { get; set; }

        /// <summary>
        /// The repository's list of every marker, handed to the provider when the repository
        /// takes it.
        /// </summary>
        List<ObjectMarkerData> Data { get; set; }
    }
}
