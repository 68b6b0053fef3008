namespace Gameplay.Loot
{
    /// <summary>
    /// LootRollConfig copied, so a loot area can change its rolls without changing the shared ones.
    /// </summary>
    public partial class LootRollConfig
    {
        public LootRollConfig Copy()
        {
            return (LootRollConfig)MemberwiseClone();
        }
    }
}
