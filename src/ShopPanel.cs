using UI.LoadoutTerminal;

/// <summary>
/// The fabricator shop panel's shared selection: the item the upgrade and shop tabs work on.
/// </summary>
public static class ShopPanel
{
    /// <summary>
    /// The item selected in the shop; null when none is.
    /// </summary>
    public static PurchasableItem Selected;
}
