using Gameplay.CompositeWeapons;
using ResourceAssets;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Makes the runtime copies of the weapons the game spawns.
    /// </summary>
    public static class WeaponLibrary
    {
        /// <summary>
        /// A copy of the definition's weapon data, so changes to the spawned weapon leave the
        /// asset alone; null when the definition has no data.
        /// </summary>
        public static CompositeWeaponData SpawnCompositeWeapon(CompositeWeaponDataDef weaponDataDef)
        {
            if (weaponDataDef == null || weaponDataDef.resource == null)
            {
                return null;
            }
            return UnityEngine.Object.Instantiate(weaponDataDef.resource);
        }
    }
}
