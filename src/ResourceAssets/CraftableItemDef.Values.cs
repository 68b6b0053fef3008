namespace ResourceAssets
{
    /// <summary>
    /// The alloy values of a craftable item: what breaking it down gives, and what its upgrade
    /// costs.
    /// </summary>
    public partial class CraftableItemDef
    {
        public int BreakdownValue;

        public int UpgradeAlloyCost;
    }
}
