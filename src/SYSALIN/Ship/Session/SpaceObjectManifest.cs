using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship
{
    /// <summary>
    /// The session's space objects by their id, as the session scene registers them. The ids the
    /// code reads: "a1", the crew's ship (SignatureComponent casts it to PlayerControlledShip);
    /// "a2", the object whose distance from "a1" decides whether SignatureComponent.Update counts
    /// the ship as inside its scan sweep.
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
