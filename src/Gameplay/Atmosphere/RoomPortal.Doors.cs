/*
 * Keeps the portal's doors in a list that holds no nulls and no duplicates, and exposes that list
 * read-only.
 */
using System.Collections.Generic;
using SYSALIN.Ship.Hull;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// The doors that open and close the portal.
    /// </summary>
    public partial class RoomPortal
    {
        private readonly List<AbstractDoor> _doors = new List<AbstractDoor>();

        public IReadOnlyList<AbstractDoor> Doors => _doors;

        public void AddDoor(AbstractDoor door)
        {
            if (door != null && !_doors.Contains(door))
            {
                _doors.Add(door);
            }
        }

        public void RemoveDoor(AbstractDoor door)
        {
            // Removing a door that is not listed, or null, does nothing.
            _doors.Remove(door);
        }
    }
}
