using System;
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
}
