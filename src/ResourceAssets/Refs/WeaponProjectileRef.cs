using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to WeaponProjectile asset by its id.
    /// </summary>
    [Serializable]
    public class WeaponProjectileRef : TypedAssetRef<Gameplay.CompositeWeapons.WeaponProjectile>
    {
    }
}
