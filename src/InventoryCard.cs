using ResourceAssets;
using UnityEngine;

/// <summary>
/// A collectible card kept in the player's inventory, known by its asset id.
/// </summary>
[CreateAssetMenu(fileName = "InventoryCard", menuName = "SYSALIN/Inventory Card")]
public class InventoryCard : SelfReferencingScriptableObject
{
    public GUIDUnion AssetGUID => assetGuid;
}
