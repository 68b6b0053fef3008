using SYSALIN.Space;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class NpcShooter
    {
        /// <summary>
        /// The distance at which the current weapon starts firing: its range scaled by its
        /// can-shoot multiplier; 0 without weapons.
        /// </summary>
        public float CurrentFireRange
        {
            get
            {
                if (Weapons == null || CurrentWeaponIndex < 0 || CurrentWeaponIndex >= Weapons.Count)
                {
                    return 0f;
                }
                var weapon = Weapons[CurrentWeaponIndex];
                return weapon.Range.Value * weapon.CanShootRangeMultiplier;
            }
        }

        /// <summary>
        /// Aims at the target and fires the weapon at it when the weapon is ready.
        /// </summary>
        public void ShootTarget(int weaponIndex, OrbitObject target)
        {
            if (Weapons == null || weaponIndex < 0 || weaponIndex >= Weapons.Count || StoppedWeapons.Contains(weaponIndex))
            {
                return;
            }
            SetCurrentTarget(target);
            var weapon = Weapons[weaponIndex];
            if (weapon.readyToFire)
            {
                weapon.TryShoot(target);
            }
        }

        /// <summary>
        /// True while the shooter is live in the scene: enabled, on a craft that is not being
        /// destroyed.
        /// </summary>
        public bool IsInCulture()
        {
            return isActiveAndEnabled && OrbitObject != null && OrbitObject.BodyType != SYSALIN.Space.OrbitObject.CosmicBodyState.BeingDestroyed;
        }
    }
}
