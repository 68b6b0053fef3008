namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The names of the game-wide events dispatched through GameEventDispatcher.
    /// </summary>
    public static class GlobalEvents
    {
        public const string Door_Opened = nameof(Door_Opened);
        public const string GameSessionSector_Spawned_Sector_Object = nameof(GameSessionSector_Spawned_Sector_Object);
        public const string Player_Destroyed_Orbit_Object = nameof(Player_Destroyed_Orbit_Object);
        public const string Player_Ship_Destination_Sector_Set = nameof(Player_Ship_Destination_Sector_Set);
    }
}
