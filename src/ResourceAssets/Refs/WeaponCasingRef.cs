using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to WeaponCasing asset by its id.
    /// </summary>
    [Serializable]
    public class WeaponCasingRef : TypedAssetRef<Gameplay.CompositeWeapons.WeaponCasing>
    {
    }
}
