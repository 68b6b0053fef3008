using System.Linq;
using SYSALIN.Objects;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using SYSALIN.Ship.Hull;
using Gameplay.Carryables;
using Gameplay.CompositeWeapons;
using Gameplay.Ship;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// WeaponModule controls:
    /// AngleLimits & Rotation for the Turret
    /// Firing Rate of the Barrels
    /// And How much Ammo is loaded.
    /// </summary>
    public partial class WeaponModule : CellModule
    {
        //By default, these values are derived based on what was manually setup in the weapon Barrel on Editor Setup.
        //Each time a Barrel fires, it relays the time till it can use it base on the Firing Rate as the nextShotTime.
        //We set the 'maximum' nextShotTime item to the nextShotTime of the next single barrel available.
        //When it ticks over, we know some barrel has likely cycled. Then we simply double-check in the Update Function proper, for if the barrel can use it.

        public WeaponPivot pivot;
        public float nextShotTime = 0;
        /// <summary>
        /// Setting this pushes the rate to every barrel and gives them the 999 shot count, whatever
        /// the ammunition mode. It needs _barrels, so it must not be used before Awake.
        /// </summary>
        public float CooldownDuration
        {
            get => cooldownDuration;
            set
            {
                cooldownDuration = value;
                //Make sure all barrels are consistent
                foreach (var barrel in _barrels)
                {
                    barrel.firingRate = value;
                    barrel.firingCount = 999;
                }
            }
        }

        public ProjectileAmmunitionMode AmmunitionMode => ammunitionMode;
        public float MaxFireDistance => maxFireDistance;

        public LegacyWeaponBarrel[] Barrels => _barrels;
        public WeaponPivot Pivot => pivot;

        /// <summary>
        /// Adds up the Amount of each full socket. Empty sockets add nothing.
        /// </summary>
        public int AvailableAmmo
        {
            get
            {
                int count = 0;
                foreach (var si in AmmunitionSockets)
                {
                    if (si.IsFull)
                        count += si.CarryableObject.Amount;
                }

                return count;
            }
        }

        /// <summary>
        /// Symmetric limits from -x to +x. The setter keeps only the z component.
        /// </summary>
        public Vector3 XAngleLimits { get => new Vector3(angleLimitX * -1, 0, angleLimitX); set => angleLimitX = value.z; }
        public Vector3 YAngleLimits { get => new Vector3(angleLimitY * -1, 0, angleLimitY); set => angleLimitY = value.z; }

        public ICarryablesSocket[] AmmunitionSockets => _ammunitionSockets;
        public LegacyWeaponBarrel[] _barrels;
        public ICarryablesSocket[] _ammunitionSockets;

        [SerializeField] public float angleLimitX;
        [SerializeField] public float angleLimitY;
        [SerializeField] public float cooldownDuration;
        [SerializeField] public ProjectileAmmunitionMode ammunitionMode;
        [SerializeField] public float maxFireDistance = 1000f;

        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                // The time left until the next shot is sent, as each client's Time.time differs.
                stream.SendNext(nextShotTime - Time.time);
            }
            else
            {
                nextShotTime = Time.time + (float)stream.ReceiveNext();
            }
        }

        //Get all Barrels and Sockets and Setup
        public override void Awake()
        {
            base.Awake();

            _barrels = transform.GetComponentsInDirectChildren<LegacyWeaponBarrel>();

            //We want to check all the barrels, then decide which of the barrels is the next soonest available. Then we set all the barrel's shared info.
            float soonestTime = -1;
            foreach (var barrel in _barrels)
            {
                // Keeps every firing rate at 0.05 s or more, at most 20 shots per second.
                if (barrel.firingRate < 0.05)
                    barrel.firingRate = 0.05f;

                // The <= 0 test lets a zero or negative cooldown be overwritten by any later
                // barrel, so the smallest positive cooldown wins.
                if (soonestTime <= 0 || barrel.currentFiringCooldown < soonestTime)
                {
                    soonestTime = barrel.currentFiringCooldown;
                    nextShotTime = Time.time + barrel.firingRate;
                }
            }

            foreach (var barrel in _barrels)
            {
                barrel.currentFiringCooldown = soonestTime;
                // The per-barrel rate clamped above is overwritten here by cooldownDuration.
                barrel.firingRate = cooldownDuration;
                //If this projectile is power-cell powered, it we will allow unlimited shots - because the target may limit power from the ship.
                barrel.firingCount = ammunitionMode == ProjectileAmmunitionMode.PowerCell ? 999 : _barrels.Length;
            }

            RegisterSocketProvider();
            SetupSockets();
        }

        /// <summary>
        /// Set the next shot to be now + rate.
        /// </summary>
        public void SetNextShotTime()
        {
            nextShotTime = Time.time + cooldownDuration;
        }

        /// <summary>
        /// Checks if there are enough projectiles in the ammo sockets!
        /// </summary>
        /// <returns></returns>
        public bool HasAmmoForBarrel(LegacyWeaponBarrel legacyWeaponBarrel)
        {
            // Power-cell weapons never run out here. Other modes check only the first socket,
            // whatever barrel is passed.
            if (ammunitionMode == ProjectileAmmunitionMode.PowerCell)
                return true;

            return _ammunitionSockets[0].IsFull;
        }

        public CarryablesSocket[] CreateAmmunitionSockets()
        {
            // Power cell gets a single socket; every other mode gets one socket per barrel.
            var categories = new CarryableCategory[ammunitionMode == ProjectileAmmunitionMode.PowerCell ? 1 : _barrels.Length];

            for (int i = 0; i < categories.Length; i++)
            {
                categories[i] = CarryableCategory.Ammunition | CarryableCategory.Weapon;
            }

            switch (ammunitionMode)
            {
                case ProjectileAmmunitionMode.Same:
                    // Same mode replaces the array with one Ammunition-only socket, so only the
                    // first barrel's attach point is used.
                    categories = new CarryableCategory[] { CarryableCategory.Ammunition };
                    break;
            }

            var ammunitionSockets = new CarryablesSocket[categories.Length];
            for (int i = 0; i < ammunitionSockets.Length; i++)
            {
                // Each of the provider's sockets attaches at the barrel with the same index, so
                // there must be at least as many barrels and sockets as categories.
                var ammunitionSocket = _socketProvider.Sockets[i];
                ammunitionSocket.AllowedCategories = categories[i];
                ammunitionSocket.CarryablesSocketProvider = _socketProvider;
                ammunitionSocket.SocketAttachmentTransform = _barrels[i].AttachPoint;
                ammunitionSockets[i] = ammunitionSocket;
                ammunitionSockets[i].AddPayloadCallback(SetModuleActiveDurationUsingPowerCell);
            }

            //Setup Powercell override
            if (ammunitionMode == ProjectileAmmunitionMode.PowerCell)
            {
                // For power cells the single socket attaches to the socket provider child instead
                // of a barrel.
                ammunitionSockets[0].SocketAttachmentTransform = GetComponentInDirectChildren<CarryablesSocketProvider>().transform;
            }

            return ammunitionSockets;
        }

        public virtual void SetupSockets()
        {
            _ammunitionSockets = CreateAmmunitionSockets();
        }
    }
}
