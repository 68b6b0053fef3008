using SYSALIN.Ship.Object;
using UI.LoadoutTerminal;

/// <summary>
/// A crate offered at the fabricator: the pack it opens into and its rarity.
/// </summary>
public class CrateItem : PurchasableItem
{
    /// <summary>
    /// What a crate holds.
    /// </summary>
    public class CrateData
    {
        public PackType PackType;
        public RarityType PackRarity;
    }

    public CrateData Data = new CrateData();
}
