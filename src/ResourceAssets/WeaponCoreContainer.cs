using Gameplay.CompositeWeapons;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// The weapon core modules, by id.
    /// </summary>
    [CreateAssetMenu(menuName = "CG/Containers/WeaponCoreContainer", fileName = "WeaponCoreContainer")]
    public class WeaponCoreContainer : ResourceAssetContainer<WeaponCoreContainer, CompositeWeaponModule, WeaponCoreDef>
    {
    }
}
