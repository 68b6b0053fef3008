using System;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A weapon a player can equip, by its prefab.
    /// </summary>
    [Serializable]
    public class EquipableWeaponDef : PurchasableResourceAssetDef<GameObject>
    {
    }

    /// <summary>
    /// An item a player's character can wear, by its prefab.
    /// </summary>
    [Serializable]
    public class WearableItemDef : PurchasableResourceAssetDef<GameObject>
    {
    }

    /// <summary>
    /// An object that can be constructed in the world, by its prefab.
    /// </summary>
    [Serializable]
    public class ConstructableDef : PurchasableResourceAssetDef<GameObject>
    {
    }
}
