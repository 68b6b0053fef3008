namespace Gameplay.Atmosphere
{
    public partial class RoomPoint
    {
        /// <summary>The room the point was last found in.</summary>
        public Room RoomNow => _cachedRoom;

        /// <summary>Sets the room the point is in.</summary>
        public void SetRoom(Room room)
        {
            _cachedRoom = room;
        }

        /// <summary>Looks up the room again and keeps it.</summary>
        public void UpdatePoint()
        {
            if (TryGetRoom(out Room room))
            {
                _cachedRoom = room;
            }
        }
    }
}
