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

        /// <summary>
        /// No room: what a point outside every room is held in.
        /// </summary>
        public static Room NoRoom => null;

        /// <summary>
        /// The grid cells of the room, as positions in the ship's space.
        /// </summary>
        public readonly HashSet<Vector3> ShipPoints = new HashSet<Vector3>();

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
