using System;
using System.Collections.Generic;

namespace UI.Ping
{
    /// <summary>
    /// The pings that exist on this client, as the ping views see them: Init listens to the
    /// PingComponent, keeps its pings in PingMarkers and tells AddNewPing and RemovedPing.
    /// </summary>
    public class PingMarkerManager
    {
        public static readonly PingMarkerManager Instance = new PingMarkerManager();

        public static event Action<PingMarkerData> AddNewPing;
        public static event Action<PingMarkerData> RemovedPing;

        public readonly List<PingMarkerData> PingMarkers = new List<PingMarkerData>();

        public PingComponent _component;

        /// <summary>
        /// Listens to the scene's PingComponent (once) and takes in the pings it already holds.
        /// </summary>
        public void Init()
        {
            var component = PingComponent.Instance;
            if (component == null || component == _component)
                return;

            if (_component != null)
            {
                _component.OnPingAdded -= Added;
                _component.OnPingRemoved -= Removed;
            }

            _component = component;
            PingMarkers.Clear();
            foreach (var list in component.pings.Values)
                PingMarkers.AddRange(list);

            component.OnPingAdded += Added;
            component.OnPingRemoved += Removed;
        }

        public void Added(PingMarkerData data)
        {
            PingMarkers.Add(data);
            AddNewPing?.Invoke(data);
        }

        public void Removed(PingMarkerData data)
        {
            PingMarkers.Remove(data);
            RemovedPing?.Invoke(data);
        }
    }
}
