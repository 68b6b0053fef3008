using System.Collections.Generic;
using SYSALIN.Ship.Object;

/// <summary>
/// What the player asks the session to do with their inventory: destroy items and open crates.
/// The room is run on this machine, so the requests are carried out here.
/// </summary>
public class PlayerNetworkActions
{
    /// <summary>
    /// The inventory the requests act on.
    /// </summary>
    public PlayerInventory Inventory = new PlayerInventory();

    /// <summary>
    /// The packs opened so far, in order, with the rarity they were opened at.
    /// </summary>
    public readonly List<(PackType Pack, RarityType Rarity)> OpenedPacks = new List<(PackType, RarityType)>();

    /// <summary>
    /// Takes the amount of the item out of the inventory, down to none.
    /// </summary>
    public void RpcDestroyInventoryItem(string item, int amount)
    {
        if (item == null || !Inventory.Amounts.TryGetValue(item, out int held)) return;
        int left = held - amount;
        if (left > 0)
        {
            Inventory.Amounts[item] = left;
        }
        else
        {
            Inventory.Amounts.Remove(item);
        }
    }

    /// <summary>
    /// Uses up one crate item and opens each of the packs at the rarity.
    /// </summary>
    public void CmdOpenCrate(string crateItem, List<PackType> packs, RarityType rarity)
    {
        if (crateItem == null || Inventory.GetAmount(crateItem) <= 0) return;
        RpcDestroyInventoryItem(crateItem, 1);
        foreach (var pack in packs)
        {
            OpenedPacks.Add((pack, rarity));
        }
    }
}
