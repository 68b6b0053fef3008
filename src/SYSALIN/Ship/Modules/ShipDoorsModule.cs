namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Which room of the ship each seat opens onto; the operator sits in room 0.
    /// </summary>
    public static class ShipDoorsModule
    {
        /// <summary>
        /// How many seats share a room.
        /// </summary>
        public static int SeatsPerRoom = 1;

        public static int GetPlayerRoomIndex(int seatIndex)
        {
            return SeatsPerRoom > 0 ? seatIndex / SeatsPerRoom : 0;
        }
    }
}
