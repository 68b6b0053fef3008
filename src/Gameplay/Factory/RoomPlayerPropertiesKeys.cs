namespace Gameplay.Factory
{
    /// <summary>
    /// The keys of the player properties the factory sets in the room.
    /// </summary>
    public static class RoomPlayerPropertiesKeys
    {
        /// <summary>
        /// The object ids a player waits to have printed.
        /// </summary>
        public const string WaitingForPrint = "WaitingForPrint";
    }
}
