using System;
using System.Collections.Generic;
using ResourceAssets;
using UnityEngine;

/// <summary>
/// One item and its count within a drop bucket.
/// </summary>
[Serializable]
public class DropBucketEntry
{
    [CraftableItemPicker]
    public CraftableItemRef Item;
    /// <summary>
    /// Zero or negative quantities are not guarded here.
    /// </summary>
    public int Quantity;

    /// <summary>
    /// The items one of which this entry drops.
    /// </summary>
    [CraftableItemPicker]
    public List<CraftableItemRef> Options = new List<CraftableItemRef>();

    /// <summary>
    /// Gives every option the same chance instead of its rarity's drop chance.
    /// </summary>
    public bool IgnoreRarity;

    /// <summary>
    /// How many of the picked item drop: Start, or a roll from Start to End inclusive.
    /// </summary>
    public AmountRange Amount = new AmountRange { Start = 1, End = 1 };

    /// <summary>
    /// Item, where set, followed by the options.
    /// </summary>
    public IEnumerable<CraftableItemRef> AllOptions
    {
        get
        {
            if (Item != null)
            {
                yield return Item;
            }

            foreach (CraftableItemRef option in Options)
            {
                yield return option;
            }
        }
    }

    /// <summary>
    /// An inclusive whole-number range.
    /// </summary>
    [Serializable]
    public struct AmountRange
    {
        public int Start;
        public int End;
    }
}
