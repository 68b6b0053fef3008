using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to WeaponPivot asset by its id.
    /// </summary>
    [Serializable]
    public class WeaponPivotRef : TypedAssetRef<Gameplay.CompositeWeapons.WeaponPivot>
    {
    }
}
