namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Settings a scenario shares with its hulls: the physics layers of each kind of object.
    /// </summary>
    public class SharedConfiguration
    {
        public int CollisionLayer = 8;
        public int ProjectilesLayer = 9;
        public int enemyShipsLayer = 10;
        public int FriendlyShipsLayer = 11;
        public int InteractiveObjectsLayer = 12;
        public int VolumeEffectsLayer = 13;
    }
}
