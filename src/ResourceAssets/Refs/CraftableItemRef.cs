using System;
using ResourceAssets;

/// <summary>
/// A reference to CraftableItem asset by its id.
/// </summary>
[Serializable]
public partial class CraftableItemRef : ResourceAssetRef<CraftingDataContainer, UnityEngine.Object, CraftableItemDef>
{
    /// <summary>The craftable's rarity as drops read it.</summary>
    public ItemRarity Rarity => ItemRarity.For(guid);

    /// <summary>The id of the craftable as text.</summary>
    public string Id => guid.Id;

    /// <summary>The tag turning the craftable in earns; null while it resolves to none.</summary>
    public CsTagRef CraftTagRef => Def?.craftTag;
}
