using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Space;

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

        /// <summary>
        /// Takes every marker the tactical view still holds for the object off the view, once
        /// the object has gone.
        /// </summary>
        static void CleanUp(OrbitObject orbitObject)
        {
            var manager = UI.Core.Directory.GetService<TacticalSceneViewManager>();
            if (manager == null || orbitObject == null)
                return;

            var left = manager.markers.Keys.OfType<OrbitObjectMarker>().Where(m => m.AssociatedOrbitObject == orbitObject).ToList();
            foreach (var marker in left)
            {
                manager.RemoveObjectMarker(marker);
            }
        }
    }
}
