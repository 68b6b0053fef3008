using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The items a player holds by name, each up to its capacity.
/// </summary>
public partial class PlayerInventory : UnityEngine.MonoBehaviour
{
    public readonly Dictionary<string, int> Amounts = new Dictionary<string, int>();

    /// <summary>
    /// How much of an item the inventory can hold; items not listed have no limit.
    /// </summary>
    public readonly Dictionary<string, int> Capacities = new Dictionary<string, int>();

    public bool Contains(string item)
    {
        return Amounts.ContainsKey(item);
    }

    public int GetAmount(string item)
    {
        return Amounts.TryGetValue(item, out int amount) ? amount : 0;
    }

    /// <summary>
    /// How much more of the item fits.
    /// </summary>
    public int RemainingSpace(string item)
    {
        return Capacities.TryGetValue(item, out int capacity) ? capacity - GetAmount(item) : int.MaxValue;
    }

    /// <summary>
    /// The items held (with an amount above 0) and the room left for each.
    /// </summary>
    public ItemGroups GetItemGroups()
    {
        var held = Amounts.Where(pair => pair.Value > 0).ToDictionary(pair => pair.Key, pair => pair.Value);
        var remaining = held.Keys.ToDictionary(item => item, RemainingSpace);
        return new ItemGroups(held, remaining);
    }
}
