using System.Collections.Generic;
using SYSALIN.Client.Ship.Hull;
using UnityEngine;
using UnityEngine.Events;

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

        /// <summary>
        /// Raised when a light source controller of some room is ready, so lights that found
        /// none can look again.
        /// </summary>
        public static readonly UnityEvent onControllerInitialized = new UnityEvent();

        /// <summary>
        /// The light source controller that serves the room: the nearest one above it in the
        /// hierarchy; none for no room.
        /// </summary>
        public static ILightSourceController GetRelatedController(Room room)
        {
            return room != null ? room.GetComponentInParent<ILightSourceController>() : null;
        }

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
