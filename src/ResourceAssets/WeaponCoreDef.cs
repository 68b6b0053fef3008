using System;
using Gameplay.CompositeWeapons;

namespace ResourceAssets
{
    /// <summary>
    /// A weapon core module listed in the WeaponCoreContainer.
    /// </summary>
    [Serializable]
    public class WeaponCoreDef : ResourceAssetDef<CompositeWeaponModule>
    {
    }
}
