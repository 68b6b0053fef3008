using System;
using System.Collections.Generic;
using Gameplay.NPC;
using SYSALIN.Space.Projectiles;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The shooter's weapons as the NPC abilities watch them: for each weapon, in the order of
    /// Weapons, the task that tells of every projectile the weapon spawns.
    /// </summary>
    public partial class NpcShooter
    {
        /// <summary>
        /// What one weapon is doing: it tells of each projectile it spawns.
        /// </summary>
        public class WeaponTask
        {
            public event Action<SyncedProjectile> OnWeaponProjectileSpawned;

            public void NotifyProjectileSpawned(SyncedProjectile projectile)
            {
                OnWeaponProjectileSpawned?.Invoke(projectile);
            }
        }

        /// <summary>
        /// One of the shooter's weapons and its task.
        /// </summary>
        public class SimpleWeapon
        {
            public NpcWeapon Weapon;
            public readonly WeaponTask ActiveTask = new WeaponTask();
        }

        /// <summary>
        /// The shooter's weapons, one entry for each entry of Weapons.
        /// </summary>
        public class SimpleWeapons
        {
            public readonly List<SimpleWeapon> Weapons = new List<SimpleWeapon>();
        }

        private SimpleWeapons _simpleWeaponsCache;

        /// <summary>
        /// Built on first use; from then on the spawns of this shooter's shots are told to the
        /// weapon that fired them.
        /// </summary>
        public SimpleWeapons _simpleWeapons
        {
            get
            {
                if (_simpleWeaponsCache == null)
                {
                    _simpleWeaponsCache = new SimpleWeapons();
                    foreach (var weapon in Weapons ?? new List<NpcWeapon>())
                    {
                        _simpleWeaponsCache.Weapons.Add(new SimpleWeapon { Weapon = weapon });
                    }
                    CombatUtils.ProjectileSpawned += OnCombatProjectileSpawned;
                }
                return _simpleWeaponsCache;
            }
        }

        private void OnCombatProjectileSpawned(ShootCommand command, SyncedProjectile projectile)
        {
            if (this == null)
            {
                CombatUtils.ProjectileSpawned -= OnCombatProjectileSpawned;
                return;
            }
            foreach (var simpleWeapon in _simpleWeaponsCache.Weapons)
            {
                if (simpleWeapon.Weapon != null && simpleWeapon.Weapon.Shots.Contains(command.ShotConfig))
                {
                    simpleWeapon.ActiveTask.NotifyProjectileSpawned(projectile);
                    return;
                }
            }
        }
    }
}
