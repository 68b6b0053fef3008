using SYSALIN.Client.Ship.Hull;
using UnityEngine.Events;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// How the lights of a room find the controller that serves it.
    /// </summary>
    public partial class Room
    {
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
    }
}
