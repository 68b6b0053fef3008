using SYSALIN.Profile;

namespace SYSALIN.Game
{
    /// <summary>
    /// The local player's persistent data as held in memory for this run: their space tokens and
    /// their unlocks.
    /// </summary>
    public class InMemoryPlayerPersistenceData
    {
        public static InMemoryPlayerPersistenceData I { get; } = new InMemoryPlayerPersistenceData();

        public int SpaceTokens { get; set; }

        public PlayerUnlocksCollection PlayerUnlocks { get; set; } = new PlayerUnlocksCollection();
    }
}
