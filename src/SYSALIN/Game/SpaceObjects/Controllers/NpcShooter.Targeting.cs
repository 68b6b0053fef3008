using Gameplay.Utilities;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The shot's cooldown: when it may fire next.
    /// </summary>
    public partial class ShotConfig
    {
        /// <summary>
        /// The projectile's launch speed and size.
        /// </summary>
        public ModifiableFloat Speed = new ModifiableFloat(200f);
        public ModifiableFloat Size = new ModifiableFloat(0.75f);

        /// <summary>
        /// The next shot may come after the cooldown plus a random part of its jitter.
        /// </summary>
        public void SetNextTimeToShoot()
        {
            float cooldown = Cooldown != null ? Cooldown.Value : 0f;
            float jitter = CooldownJitter != null ? Random.Range(0f, CooldownJitter.Value) : 0f;
            lastShotTick = (int)Time.time;
            nextAvailableTickToShoot = Mathf.CeilToInt(Time.time + cooldown + jitter);
        }
    }

    /// <summary>
    /// The shooter's craft, its current target, and firing a weapon in a direction.
    /// </summary>
    public partial class NpcShooter
    {
        public OrbitObject _currentTarget;

        public SpaceCraft SpaceCraft => OrbitObject;

        /// <summary>
        /// True when this client owns the shooter and so fires for it.
        /// </summary>
        public bool amOwner => IsMine;

        public OrbitObject GetCurrentTarget()
        {
            return _currentTarget;
        }

        public void SetCurrentTarget(OrbitObject target)
        {
            _currentTarget = target;
        }

        /// <summary>
        /// Fires the weapon in the direction: here at once, and on the other clients through the
        /// network.
        /// </summary>
        public void FireDirectional(byte weaponIndex, Vector3 position, Vector3 direction)
        {
            if (Weapons == null || weaponIndex >= Weapons.Count)
            {
                return;
            }
            int targetId = _currentTarget != null && _currentTarget.photonView != null ? _currentTarget.photonView.ViewID : 0;
            CreateProjectile(Weapons[weaponIndex], position, direction, 0, targetId, default);
            ShootWeapon(weaponIndex, position, direction, targetId);
        }
    }
}
