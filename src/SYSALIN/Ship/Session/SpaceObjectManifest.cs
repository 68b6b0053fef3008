using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship
{
    /// <summary>
    /// The session's space objects by their id.
    /// </summary>
    public class SpaceObjectManifest
    {
        private readonly Dictionary<string, MonoBehaviour> _objects = new Dictionary<string, MonoBehaviour>();

        public void Register(string id, MonoBehaviour spaceObject)
        {
            _objects[id] = spaceObject;
        }

        /// <summary>
        /// The object with <paramref name="id"/>, or null.
        /// </summary>
        public MonoBehaviour TryGetSpaceObject(string id)
        {
            return id != null && _objects.TryGetValue(id, out var spaceObject) ? spaceObject : null;
        }
    }
}
