using System.Collections.Generic;
using Gameplay.NPC;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class NpcShooter
    {
        /// <summary>
        /// The weapons that fire projectiles, by index, as wave patterns pick them.
        /// </summary>
        public List<NpcWeapon> BarrelsWithProjectiles => Weapons ?? new List<NpcWeapon>();

        /// <summary>
        /// Fires the weapon at the target at once, ready or not.
        /// </summary>
        public void ShootBarrelsDirectly(OrbitObject target, NpcWeapon barrel)
        {
            if (barrel == null)
            {
                return;
            }
            SetCurrentTarget(target);
            barrel.TryShoot(target);
        }

        /// <summary>
        /// The point aimed at once the current weapon's base spread is applied: the aim turned by a
        /// random angle within the spread about the shooter.
        /// </summary>
        public Vector3 GetPositionWithSpread(Vector3 position)
        {
            float spread = 0f;
            if (Weapons != null && CurrentWeaponIndex >= 0 && CurrentWeaponIndex < Weapons.Count && Weapons[CurrentWeaponIndex] != null)
            {
                spread = Weapons[CurrentWeaponIndex].SpreadBase;
            }
            var origin = transform.position;
            return origin + GetRandomRotation(spread, spread) * (position - origin);
        }
    }
}
