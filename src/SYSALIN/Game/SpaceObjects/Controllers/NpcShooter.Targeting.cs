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

        /// <summary>
        /// The weapon the shooter fires now.
        /// </summary>
        public int CurrentWeaponIndex;

        /// <summary>
        /// Shots fired in the current burst, by weapon.
        /// </summary>
        public readonly System.Collections.Generic.Dictionary<int, int> BurstShotCount = new System.Collections.Generic.Dictionary<int, int>();

        /// <summary>
        /// True when the next shoot request may fire at once.
        /// </summary>
        public bool CanShootNextFrame = true;

        /// <summary>
        /// The shoot sequence each weapon follows, when one was set.
        /// </summary>
        public readonly System.Collections.Generic.Dictionary<int, CustomNpcWeaponShootSequence> ShootSequences = new System.Collections.Generic.Dictionary<int, CustomNpcWeaponShootSequence>();

        public readonly System.Collections.Generic.HashSet<int> StoppedWeapons = new System.Collections.Generic.HashSet<int>();
        public readonly System.Collections.Generic.HashSet<object> AutomaticTargetingRequests = new System.Collections.Generic.HashSet<object>();

        /// <summary>
        /// True while anything asks the shooter to pick its targets itself.
        /// </summary>
        public bool UsesAutomaticTargeting => AutomaticTargetingRequests.Count > 0;

        /// <summary>
        /// The current weapon follows the sequence from its start.
        /// </summary>
        public void InitializeAndChangeShootSequence(CustomNpcWeaponShootSequence sequence)
        {
            ShootSequences[CurrentWeaponIndex] = sequence;
            BurstShotCount[CurrentWeaponIndex] = 0;
        }

        /// <summary>
        /// Fires the weapon forward as many times as asked, when it may shoot now; the shots
        /// count toward the burst.
        /// </summary>
        public void RequestShoot<TUsage>(TUsage usage, int weaponIndex, int shots)
        {
            if (!CanShootNextFrame || Weapons == null || weaponIndex < 0 || weaponIndex >= Weapons.Count)
            {
                return;
            }
            StoppedWeapons.Remove(weaponIndex);
            for (int i = 0; i < shots; i++)
            {
                FireDirectional((byte)weaponIndex, transform.position + transform.forward, transform.forward);
            }
            BurstShotCount.TryGetValue(weaponIndex, out int fired);
            BurstShotCount[weaponIndex] = fired + shots;
            CanShootNextFrame = false;
        }

        public void StopShooting(int weaponIndex)
        {
            StoppedWeapons.Add(weaponIndex);
            BurstShotCount[weaponIndex] = 0;
        }

        /// <summary>
        /// The requester asks (true) or stops asking (false) for automatic targeting.
        /// </summary>
        public void RequestToUseAutomaticTargeting(bool use, object requester)
        {
            if (use)
            {
                AutomaticTargetingRequests.Add(requester);
            }
            else
            {
                AutomaticTargetingRequests.Remove(requester);
            }
        }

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
