using System.Collections.Generic;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// Keeps the named atmosphere filters applied to each room and the strength each was applied at.
    /// </summary>
    public static class AtmosphereManager
    {
        private static readonly Dictionary<Room, Dictionary<string, int>> FiltersByRoom = new Dictionary<Room, Dictionary<string, int>>();

        /// <summary>
        /// Applies the named filter to the room at the given strength; applying it again replaces the strength.
        /// </summary>
        public static void ApplyFilterToRoom(Room room, string filterName, int strength)
        {
            if (room == null || string.IsNullOrEmpty(filterName))
            {
                return;
            }
            if (!FiltersByRoom.TryGetValue(room, out var filters))
            {
                filters = new Dictionary<string, int>();
                FiltersByRoom[room] = filters;
            }
            filters[filterName] = strength;
        }
    }
}
