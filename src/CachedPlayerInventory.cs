using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items a player character carries, by id.
/// </summary>
public class CachedPlayerInventory : MonoBehaviour
{
    public readonly List<GUIDUnion> Items = new List<GUIDUnion>();

    public void AddItem(GUIDUnion item)
    {
        Items.Add(item);
    }
}
