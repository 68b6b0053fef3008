namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Spawns objects that the game itself placed.
    /// </summary>
    public class GameSpawner : GenericObjectSpawner
    {
        public static readonly GameSpawner Instance = new GameSpawner();
    }
}
