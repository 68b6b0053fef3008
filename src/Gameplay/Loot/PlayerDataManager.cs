namespace Gameplay.Loot
{
    /// <summary>
    /// The account the local player's progress is counted on (its ascension level picks the
    /// survivor loot tables).
    /// </summary>
    public static class PlayerDataManager
    {
        public static PlayerAccountable LocalAccountable { get; set; } = new PlayerAccountable();

        public static PlayerAccountable GetPlayerAccountable()
        {
            return LocalAccountable;
        }
    }

    /// <summary>
    /// A player account and its progress data.
    /// </summary>
    public class PlayerAccountable
    {
        public PlayerAccountableData Data = new PlayerAccountableData();
    }

    /// <summary>
    /// The progress an account keeps.
    /// </summary>
    public class PlayerAccountableData
    {
        public int AscensionLevel;
    }
}
