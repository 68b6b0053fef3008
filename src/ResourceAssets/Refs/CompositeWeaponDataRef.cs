using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to CompositeWeaponData asset by its id.
    /// </summary>
    [Serializable]
    public class CompositeWeaponDataRef : ResourceAssetRef<CompositeWeaponDataContainer, Gameplay.CompositeWeapons.CompositeWeaponData, CompositeWeaponDataDef>
    {
    }
}
