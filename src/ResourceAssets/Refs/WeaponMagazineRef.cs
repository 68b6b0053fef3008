using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to WeaponMagazine asset by its id.
    /// </summary>
    [Serializable]
    public class WeaponMagazineRef : TypedAssetRef<Gameplay.CompositeWeapons.WeaponMagazine>
    {
    }
}
