using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to CompositeWeaponData asset by its id.
    /// </summary>
    [Serializable]
    public partial class CompositeWeaponDataRef : ResourceAssetRef<CompositeWeaponDataContainer, Gameplay.CompositeWeapons.CompositeWeaponData, CompositeWeaponDataDef>
    {
    }
}
