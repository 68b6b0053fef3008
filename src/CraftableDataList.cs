using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items a fabricator tier can print.
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObjects/Fabricator/CraftableDataList")]
public class CraftableDataList : ScriptableObject
{
    public List<CrewableItemDefinition> allItems = new List<CrewableItemDefinition>();

    /// <summary>
    /// The printable items that go straight into the backpack, rebuilt by
    /// ValidateAutoEnterBackpack.
    /// </summary>
    [NonSerialized] public List<CrewableItemDefinition> b = new List<CrewableItemDefinition>();

    /// <summary>
    /// Items looked up by name since the list last changed.
    /// </summary>
    [NonSerialized] public Dictionary<string, CrewableItemDefinition> cache = new Dictionary<string, CrewableItemDefinition>();

    /// <summary>
    /// Drops the looked-up items, so the next lookup reads the list again.
    /// </summary>
    public void ClearCache()
    {
        cache.Clear();
    }

    /// <summary>
    /// Drops entries that no longer exist and lists every remaining item as one that enters the
    /// backpack, once each.
    /// </summary>
    public void ValidateAutoEnterBackpack()
    {
        allItems.RemoveAll(item => item == null);
        b.Clear();
        foreach (CrewableItemDefinition item in allItems)
        {
            if (!b.Contains(item))
            {
                b.Add(item);
            }
        }
    }
}
