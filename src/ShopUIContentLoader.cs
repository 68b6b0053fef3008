using System.Collections.Generic;
using UI.LoadoutTerminal;

/// <summary>
/// What the shop screens last loaded, kept until the shop's contents change.
/// </summary>
public static class ShopUIContentLoader
{
    /// <summary>
    /// Every item the shop listed; null once dropped.
    /// </summary>
    public static List<PurchasableItem> CachedAllItems;

    /// <summary>
    /// The craftable list the shop was loaded from; null once dropped.
    /// </summary>
    public static CraftableDataList _CachedDataList;
}
