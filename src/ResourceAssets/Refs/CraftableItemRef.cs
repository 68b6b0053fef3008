using System;
using ResourceAssets;

/// <summary>
/// A reference to CraftableItem asset by its id.
/// </summary>
[Serializable]
public class CraftableItemRef : ResourceAssetRef<CraftingDataContainer, UnityEngine.Object, CraftableItemDef>
{
}
