using System.Collections;
using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// The drones a swarm lost since it last regrouped, by the drone's instance id. Walking the
    /// set gives the lost drones; as a sequence it gives id and drone pairs.
    /// </summary>
    public class DroneSet : IEnumerable<KeyValuePair<int, DestroyedDrone>>
    {
        private readonly Dictionary<int, DestroyedDrone> _entries = new Dictionary<int, DestroyedDrone>();

        public int Count => _entries.Count;

        public void Add(Drone drone)
        {
            if (drone == null) return;
            _entries[drone.GetInstanceID()] = new DestroyedDrone(drone);
        }

        public bool Remove(int key)
        {
            return _entries.Remove(key);
        }

        public void Clear()
        {
            _entries.Clear();
        }

        public Dictionary<int, DestroyedDrone>.ValueCollection.Enumerator GetEnumerator()
        {
            return _entries.Values.GetEnumerator();
        }

        IEnumerator<KeyValuePair<int, DestroyedDrone>> IEnumerable<KeyValuePair<int, DestroyedDrone>>.GetEnumerator()
        {
            return _entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _entries.GetEnumerator();
        }
    }
}
