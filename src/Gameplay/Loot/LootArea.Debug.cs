namespace Gameplay.Loot
{
    /// <summary>
    /// The area's loot trace.
    /// </summary>
    public partial class LootArea
    {
        public LootDebug debug = new LootDebug(nameof(LootArea));
    }
}
