namespace Gameplay.Factory
{
    /// <summary>
    /// What ship upgrades cost, by the tier they reach.
    /// </summary>
    public static class ShipUpgradeConstants
    {
        /// <summary>
        /// Alloy the fabricator's source material costs at each tier.
        /// </summary>
        public static readonly int[] FabricatorTierCost = { 0, 50, 100, 200, 400 };
    }
}
