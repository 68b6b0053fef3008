using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to WeaponModRack asset by its id.
    /// </summary>
    [Serializable]
    public class WeaponModRackRef : TypedAssetRef<Gameplay.CompositeWeapons.WeaponModRack>
    {
    }
}
