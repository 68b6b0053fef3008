using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to WeaponScope asset by its id.
    /// </summary>
    [Serializable]
    public class WeaponScopeRef : TypedAssetRef<Gameplay.CompositeWeapons.WeaponScope>
    {
    }
}
