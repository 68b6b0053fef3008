using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// The room's own atmosphere and the objects registered as being in it.
    /// </summary>
    public partial class Room
    {
        /// <summary>
        /// The atmosphere inside the room.
        /// </summary>
        public AtmosphereValues AtmosphereValues;

        private readonly List<Object> _registeredObjects = new List<Object>();

        public IReadOnlyList<Object> RegisteredObjects => _registeredObjects;

        public void RegisterObject(Object roomObject)
        {
            if (roomObject != null && !_registeredObjects.Contains(roomObject))
            {
                _registeredObjects.Add(roomObject);
            }
        }

        public void UnregisterObject(Object roomObject)
        {
            _registeredObjects.Remove(roomObject);
        }
    }
}
