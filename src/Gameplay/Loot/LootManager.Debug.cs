namespace Gameplay.Loot
{
    /// <summary>
    /// The loot trace of the manager.
    /// </summary>
    public partial class LootManager
    {
        public LootDebug debug = new LootDebug(nameof(LootManager));
    }
}
