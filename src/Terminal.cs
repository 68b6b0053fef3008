using System.Collections.Generic;
using SYSALIN.Ship.Object;
using UnityEngine;

/// <summary>
/// A fabricator terminal: the blueprints it offers and the ones queued for printing, the crates
/// it holds, and what the player has selected and filtered on its screen.
/// </summary>
public partial class Terminal : MonoBehaviour
{
    /// <summary>
    /// The blueprints the terminal offers, by index.
    /// </summary>
    public List<Fabricateable> Blueprints = new List<Fabricateable>();

    /// <summary>
    /// The blueprints waiting to go to the fabricator, with how many prints of each.
    /// </summary>
    public readonly Dictionary<Fabricateable, int> BlueprintQueue = new Dictionary<Fabricateable, int>();

    public int SelectedIndex;
    public Color SelectedColor = Color.white;

    /// <summary>
    /// The marketplace type the screen is filtered on; empty for none.
    /// </summary>
    public string FilterApplied = string.Empty;

    public RarityType CurrentRarity = RarityType.Common;

    /// <summary>
    /// Set when the terminal holds a limited stock of crates, which opening uses up.
    /// </summary>
    public bool IsLimited;

    public PackType selectedCrate;

    /// <summary>
    /// The crates the terminal holds.
    /// </summary>
    public List<PackType> Crates = new List<PackType>();

    public CrateCache ShopItemCache = new CrateCache();
    public CrateCache UniqueShopItemCache = new CrateCache();
    public CrateCache SpecialtyShopItemCache = new CrateCache();

    /// <summary>
    /// Queues one more print of the blueprint at the index; an index outside the list queues
    /// nothing. Sent over the network by the player who ordered it.
    /// </summary>
    public void RpcAddBlueprintToTerminalQueue(int index, Color color, object sender)
    {
        if (index < 0 || index >= Blueprints.Count || Blueprints[index] == null)
        {
            return;
        }

        Fabricateable blueprint = Blueprints[index];
        BlueprintQueue.TryGetValue(blueprint, out int count);
        BlueprintQueue[blueprint] = count + 1;
        SelectedColor = color;
    }

    /// <summary>
    /// One print of the blueprint has moved on to the fabricator; the entry goes with the last.
    /// </summary>
    public void AddedToFabricatorQueue(Fabricateable blueprint)
    {
        if (blueprint == null || !BlueprintQueue.TryGetValue(blueprint, out int count))
        {
            return;
        }

        if (count <= 1)
        {
            BlueprintQueue.Remove(blueprint);
        }
        else
        {
            BlueprintQueue[blueprint] = count - 1;
        }
    }

    /// <summary>
    /// Takes one of each given crate out of the terminal's stock.
    /// </summary>
    public void UnloadCrates(List<PackType> crates)
    {
        foreach (PackType crate in crates)
        {
            Crates.Remove(crate);
        }
    }

    /// <summary>
    /// The crates a terminal can hand out, by rarity.
    /// </summary>
    public class CrateCache
    {
        public readonly Dictionary<RarityType, List<PackType>> Stock = new Dictionary<RarityType, List<PackType>>();

        /// <summary>
        /// Up to count crates of the pack type drawn at random from the rarity's stock; with
        /// unique set each crate is drawn once at most.
        /// </summary>
        public Dictionary<PackType, int> GetRandomCratesByRarity(int count, RarityType rarity, PackType packType, bool unique)
        {
            var result = new Dictionary<PackType, int>();
            if (!Stock.TryGetValue(rarity, out List<PackType> stock))
            {
                return result;
            }

            List<PackType> matching = stock.FindAll(p => p == packType);
            int available = unique ? Mathf.Min(count, matching.Count) : (matching.Count > 0 ? count : 0);
            if (available > 0)
            {
                result[packType] = available;
            }

            return result;
        }

        /// <summary>
        /// Up to count crates of the rarity for the given crate's pack type.
        /// </summary>
        public Dictionary<PackType, int> GetCratesByRarity(int count, RarityType rarity, CrateItem crateFor)
        {
            var result = new Dictionary<PackType, int>();
            if (crateFor == null || !Stock.TryGetValue(rarity, out List<PackType> stock))
            {
                return result;
            }

            int available = Mathf.Min(count, stock.FindAll(p => p == crateFor.Data.PackType).Count);
            if (available > 0)
            {
                result[crateFor.Data.PackType] = available;
            }

            return result;
        }

        /// <summary>
        /// Every crate in stock, rarity by rarity.
        /// </summary>
        public List<PackType> GeneratePackTypes()
        {
            var packs = new List<PackType>();
            foreach (List<PackType> stock in Stock.Values)
            {
                packs.AddRange(stock);
            }

            return packs;
        }
    }
}
