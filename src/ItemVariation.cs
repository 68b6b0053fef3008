using UI.LoadoutTerminal;

/// <summary>
/// One variation of an item as the shop offers it, priced against the player's inventory.
/// </summary>
public class ItemVariation : PurchasableItem
{
    /// <summary>
    /// The item this is a variation of.
    /// </summary>
    public readonly object Source;

    public readonly int Variation;

    /// <summary>
    /// The inventory the variation is paid from.
    /// </summary>
    public readonly PlayerInventory Inventory;

    public ItemVariation(object source, int variation, PlayerInventory inventory)
    {
        Source = source;
        Variation = variation;
        Inventory = inventory;
    }
}
