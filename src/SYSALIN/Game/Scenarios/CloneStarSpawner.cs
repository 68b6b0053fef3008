namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Spawns objects that the development studio placed.
    /// </summary>
    public class CloneStarSpawner : GenericObjectSpawner
    {
        public static readonly CloneStarSpawner Instance = new CloneStarSpawner();
    }
}
