namespace Gameplay.Loot
{
    /// <summary>
    /// The loot trace of the spawn location.
    /// </summary>
    public partial class LootSpawnLocation
    {
        public LootDebug debug = new LootDebug(nameof(LootSpawnLocation));
    }
}
