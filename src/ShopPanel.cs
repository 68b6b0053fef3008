using System;
using UI.LoadoutTerminal;

/// <summary>
/// The fabricator shop panel's shared selection: the item the upgrade and shop tabs work on; and
/// the listeners of the player's commodity amounts for the tabs without a shop list of their own.
/// </summary>
public static class ShopPanel
{
    /// <summary>
    /// The item selected in the shop; null when none is.
    /// </summary>
    public static PurchasableItem Selected;

    private static readonly UI.Fabricator.ShopPanelController commodities = new UI.Fabricator.ShopPanelController();

    public static void AddCommodityAmountListener(PlayerInventory inventory, string commodity, Action<int> listener) => commodities.AddCommodityAmountListener(inventory, commodity, listener);

    public static void RemoveCommodityAmountListener(PlayerInventory inventory, string commodity, Action<int> listener) => commodities.RemoveCommodityAmountListener(inventory, commodity, listener);

    /// <summary>
    /// Tells each listener whose commodity amount changed since it was last told.
    /// </summary>
    public static void CheckCommodityAmounts() => commodities.CheckCommodityAmounts();
}
