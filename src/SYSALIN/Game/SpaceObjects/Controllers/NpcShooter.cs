/*
 * Fires NPC projectiles from per-weapon and per-shot configurations and replays them on other
 * clients. Awake, and in online play LevelDataLoaded once level data arrives, point each shot's
 * damage modifiers at level stats and rebuild the damage from their base values, repeating the
 * rebuild whenever a stat changes. On the owner, Update ticks each weapon. ShootWeapon sends a
 * weapon's fire to the other clients, where ShootWeaponInternal and CreateProjectile build one
 * delayed ShootCommand per shot with random spread. ShootProjectile and
 * LocalSimulatePastShotProjectile replay a single indexed shot without spread, and ShootNoTarget
 * spawns from a pool built on first use.
 */
using System.Collections.Generic;
using SYSALIN.Client.UI;
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Ship.Scanning;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using SYSALIN.Space.SpaceObjects;
using Gameplay.Damage;
using Gameplay.NPC;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    [System.Serializable]
    public partial class ShotConfig
    {
        /// <summary>
        /// When true and a target is given, GetFirePosition places the shot at the target's
        /// position plus LocalOffsetToTarget instead of beside the shooter.
        /// </summary>
        public bool SpawnRelativeToTarget = false;

        public Transform FirePosition;

        /// <summary>
        /// Added in world axes; the target's orientation does not rotate it.
        /// </summary>
        public Vector3 LocalOffsetToTarget;
        
        [StatTypeField]
        public int ProjectileDamageStat;
        
        [System.NonSerialized]
        public ModifiableFloat ProjectileDamage = null;

        [NpcProjectileRef]
        public ResourceAssets.MonoBehaviourRef projectileRef;
        
        [Header("Rotation")]
        public ModifiableFloat YAngle;
        public ModifiableFloat ArcAngleSize;
        
        [Header("Spread")]
        public ModifiableFloat SpreadVertical;
        public ModifiableFloat SpreadHorizontal;

        [Header("Cooldown")]
        public ModifiableFloat Cooldown;
        public ModifiableFloat CooldownJitter;

        [System.NonSerialized]
        public int nextAvailableTickToShoot = 0;
        
        [System.NonSerialized]
        public int lastShotTick = 0;

        public SyncedProjectile GetProjectilePrefab()
        {
            // Returns the component on the referenced object itself; the methods below reposition
            // and reconfigure that object before each command.
            return projectileRef.GetObject().GetComponent<SyncedProjectile>();
        }
    }

    [DisallowMultipleComponent]
    public partial class NpcShooter : NpcController<SpaceCraft>
    {
        public List<ShotConfig> Shots;
        
        public List<NpcWeapon> Weapons;

        public LevelStatCollection levelStats;
        
        public bool ManualFireInvoke = false;

        /// <summary>
        /// Created on the first call to ShootNoTarget and kept from then on.
        /// </summary>
        private ReferencePool projectilePool;
        
        #region Methods

        #region Base
        
        public override void Awake()
        {
            base.Awake();

            #region new-level stat conversion
            // Slots on the Shots list are filled only where they are still null, so stats already
            // assigned stay in place; this path adds no listener.
            if (this.levelStats != null)
            {
                foreach (ShotConfig shot in this.Shots)
                {
                    if (shot.ProjectileDamage == null)
                    {
                        continue;
                    }

                    for (var i = 0; i < shot.ProjectileDamage.ModCount; i++)
                    {
                        Stat stat = shot.ProjectileDamage.levelModStats[i];
                        stat ??= this.levelStats.GetLevelStat(shot.ProjectileDamage.levelModStatStringNames[i]);
                        shot.ProjectileDamage.levelModStats[i] = stat;
                    }
                }
            }

            // Weapon shots are skipped while levelStats is null; otherwise every slot is looked up
            // again by name and subscribed to.
            foreach (var weapon in Weapons)
            {
                foreach (var shot in weapon.Shots)
                {
                    if (shot.ProjectileDamage == null)
                    {
                        continue;
                    }
                    
                    if (this.levelStats == null)
                    {
                        continue;
                    }

                    ModifiableFloat damage = shot.ProjectileDamage;
                    for (var i = 0; i < damage.ModCount; i++)
                    {
                        Stat stat = damage.levelModStats[i];
                        // Unlike the Shots loop, this always replaces the slot.
                        stat = this.levelStats.GetLevelStat(damage.levelModStatStringNames[i]);
                        damage.levelModStats[i] = stat;

                        // Each stat change rebuilds damage from the base values of all the stats.
                        stat.OnStatChangedLocal += (s) =>
                        {
                            // The closure holds the original ModifiableFloat in damage, so each
                            // rebuild reads that object's slots even after shot.ProjectileDamage
                            // has been replaced by an earlier build.
                            shot.ProjectileDamage = BuildLevelDamage(damage);
                        };
                    }
                    // Built once all slots are filled, from the base values of all the stats.
                    shot.ProjectileDamage = BuildLevelDamage(damage);
                }
            }
            #endregion new-level stats
            
            var gameSet = GameModeService.GetCurrentSettings();
            // In online play the level stats arrive later through NPCServiceSpawner, which calls
            // LevelDataLoaded; OnDestroy removes that handler.
            if (gameSet.Online)
            {
                LevelLogisticContainer.NPCServiceSpawner += this.LevelDataLoaded;
                return;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            LevelLogisticContainer.NPCServiceSpawner -= this.LevelDataLoaded;
        }

        /// <summary>
        /// Repeats the Awake conversion with the delivered stats: null shot slots are filled,
        /// weapon slots are replaced, and listeners are added to OnStatChanged instead of
        /// OnStatChangedLocal.
        /// </summary>
        public void LevelDataLoaded(int level, LevelStatCollection stats)
        {
            this.levelStats = stats;
            
            #region level stats
            if (this.levelStats != null)
            {
                foreach (ShotConfig shot in this.Shots)
                {
                    if (shot.ProjectileDamage == null)
                    {
                        continue;
                    }

                    for (var i = 0; i < shot.ProjectileDamage.ModCount; i++)
                    {
                        Stat stat = shot.ProjectileDamage.levelModStats[i];
                        stat ??= this.levelStats.GetLevelStat(shot.ProjectileDamage.levelModStatStringNames[i]);
                        shot.ProjectileDamage.levelModStats[i] = stat;
                    }
                }
            }

            foreach (var weapon in Weapons)
            {
                foreach (var shot in weapon.Shots)
                {
                    if (shot.ProjectileDamage == null)
                    {
                        continue;
                    }

                    ModifiableFloat damage = shot.ProjectileDamage;
                    for (var i = 0; i < damage.ModCount; i++)
                    {
                        Stat stat = damage.levelModStats[i];
                        stat = this.levelStats.GetLevelStat(damage.levelModStatStringNames[i]);
                        damage.levelModStats[i] = stat;

                        stat.OnStatChanged.AddListener((s) =>
                        {
                            shot.ProjectileDamage = BuildLevelDamage(damage);
                        });
                    }
                    shot.ProjectileDamage = BuildLevelDamage(damage);
                }
            }
            #endregion level stats
        }
        
        public override void Start()
        {
            base.Start();
            // Each weapon receives this shooter and its list index as a byte; ShootWeaponInternal
            // uses the same index to pick the weapon on the receiving client.
            for (var i = 0; i < Weapons.Count; i++)
            {
                Weapons[i].Init(this, (byte)i);
            }
        }

        /// <summary>
        /// The owner runs its weapons' fire timers; the other clients replay the shots it sends.
        /// </summary>
        public void Update()
        {
            if (!IsMine)
            {
                return;
            }

            foreach (var weapon in Weapons)
            {
                weapon.Tick(Time.deltaTime);
            }
        }
        #endregion Base

        /// <summary>
        /// Returns false only when a target is given and lies behind the shooter, meaning the
        /// bearing to it has a negative dot with forward; a null target always passes.
        /// </summary>
        public bool TryFireFromPosition(
            int projectileIndex,
            Vector3 position,
            Quaternion rotation,
            OrbitObject target
            )
        {
            Vector3 toTarget = Vector3.zero;
            if (target != null)
            {
                toTarget = (this.Position - target.Position).normalized;
                
                if (Vector3.Dot(-toTarget, this.transform.forward) < 0)
                {
                    return false;
                }
            }
            
            return true;
        }

        public void ShootNoTarget(ShotConfig shot, Vector3 position, Quaternion rotation)
        {
            // Returns without firing until the shot's next allowed time; shot.SetNextTimeToShoot
            // runs after the spawn.
            if (Time.time < shot.nextAvailableTickToShoot)
            {
                return;
            }

            if (this.projectilePool == null)
            {
                var go = new GameObject("ReferencePool for Projectiles");
                var pool = go.AddComponent<ReferencePool>();
                // Builds one pool of 10, reused for every shot.
                pool.PoolSize = 10;
                pool.Init();
                this.projectilePool = pool;
            }
            var rdp = this.projectilePool;
            SyncedProjectile syncedProjectile = (SyncedProjectile)rdp.Spawn(shot.GetProjectilePrefab(), position, rotation);
            syncedProjectile.Configure(this.OrbitObject, this.Space.OrbitLogic.System.CreateOrbitDetached, null);

            shot.SetNextTimeToShoot();
        }
        
        public Vector3 GetFirePosition(ShotConfig config, OrbitObject target = null)
        {
            if (config.SpawnRelativeToTarget && target != null)
            {
                return target.transform.position + config.LocalOffsetToTarget;
            }
            
            // The default spawn point is 1 unit ahead of the shooter, 0.5 to its right and 0.35
            // below it, in the shooter's local axes.
            return transform.position + transform.forward * 1f + transform.right * 0.5f + transform.up * -0.35f;
        }

        public void ShootWeapon(byte weaponIndex, Vector3 position, Vector3 direction, int targetId)
        {
            // The id is drawn here and sent only to the other clients; the sender creates no
            // projectile in this method.
            int granularProjectileId = (int)OfflineProjectileountManager.Instance.Next();
            photonView.RPC(nameof(ShootWeaponInternal), RpcTarget.Others,
                weaponIndex, position,
                direction, granularProjectileId, targetId);
        }

        [PunRPC]
        public void ShootWeaponInternal(byte weaponIndex, Vector3 position, Vector3 direction, int projectileId, int targetId, PhotonMessageInfo info)
        {
            // On the owner, only weapon index 0 gets past this check; an index past the end of the
            // list is ignored next.
            if (this.IsMine && weaponIndex != 0)
            {
                return;
            }

            if (this.Weapons == null || weaponIndex >= this.Weapons.Count)
            {
                return;
            }

            NpcWeapon npcWeapon = this.Weapons[weaponIndex];
            this.CreateProjectile(npcWeapon, position, direction, projectileId, targetId, info);
        }

        public void CreateProjectile(NpcWeapon npcWeapon, Vector3 spawnPos, Vector3 shootDirection, int projectileId, int targetId, PhotonMessageInfo pmi)
        {
            foreach (var shot in npcWeapon.Shots)
            {
                // Spread is rolled for each shot, so the shots of one weapon fan out from the same
                // spawn point.
                Quaternion randomRot = GetRandomRotation(shot.SpreadVertical.Value, shot.SpreadHorizontal.Value);
                Vector3 fireDirection = randomRot * shootDirection;
                
                var syncedProjectile = shot.GetProjectilePrefab();
                // The component is disabled while position, rotation, force and size are written,
                // then enabled again.
                syncedProjectile.enabled = false;
                syncedProjectile.transform.position = spawnPos;
                syncedProjectile.transform.rotation = Quaternion.identity;
                syncedProjectile.InitialForce = shot.Speed.Value;
                syncedProjectile.Size = shot.Size.Value;
                syncedProjectile.enabled = true;
                
                var cmd = ShootCommand.Obtain(this.Space.OrbitLogic);
                cmd.FireDirection = fireDirection;
                cmd.SpawnPosition = spawnPos;
                cmd.ProjectilePrefab = syncedProjectile;
                cmd.SyncId = projectileId;
                cmd.TargetId = targetId;
                cmd.TimeStamp = NetHook.NetGetCurTimestamp();
                cmd.ShotConfig = shot;
                
                // LocalFiredProjectile is true unless fire is invoked manually; PmiTimeStamp
                // carries the sender's server time for DelaySpawn.
                cmd.LocalFiredProjectile = !this.ManualFireInvoke;
                cmd.PmiTimeStamp = pmi.SentServerTime;
                this.StartCoroutine(CombatUtils.DelaySpawn(cmd));
                npcWeapon.NotifyProjectileSpawned(syncedProjectile);
            }
        }

        [PunRPC]
        public void ShootProjectile(int shotIdx, Vector3 position, Vector3 direction, int projectileId, int targetId, PhotonMessageInfo info)
        {
            // This handler and LocalSimulatePastShotProjectile run only on non-owners, use the
            // direction exactly as sent with no spread, and reject a shot index outside the Shots
            // list.
            if (this.IsMine)
            {
                return;
            }
            if (this.Shots == null || shotIdx < 0 || shotIdx >= this.Shots.Count)
            {
                return;
            }
            var shot = this.Shots[shotIdx];
            var syncedProjectile = shot.GetProjectilePrefab();
            syncedProjectile.enabled = false;
            syncedProjectile.transform.position = position;
            syncedProjectile.enabled = true;
            
            var cmd = ShootCommand.Obtain(this.Space.OrbitLogic);
            cmd.FireDirection = direction;
            cmd.SpawnPosition = position;
            cmd.ProjectilePrefab = syncedProjectile;
            cmd.SyncId = projectileId;
            cmd.TargetId = targetId;
            cmd.TimeStamp = NetHook.NetGetCurTimestamp();
            cmd.ShotConfig = shot;
            cmd.LocalFiredProjectile = false;
            cmd.PmiTimeStamp = info.SentServerTime;
            this.StartCoroutine(CombatUtils.DelaySpawn(cmd));
        }
        
        [PunRPC]
        public void LocalSimulatePastShotProjectile(int shotIdx, Vector3 position, Vector3 direction, int projectileId, 
            int targetId, PhotonMessageInfo info)
        {
            if (this.IsMine)
            {
                return;
            }
            if (this.Shots == null || shotIdx < 0 || shotIdx >= this.Shots.Count)
            {
                return;
            }
            var shot = this.Shots[shotIdx];
            var syncedProjectile = shot.GetProjectilePrefab();
            syncedProjectile.enabled = false;
            syncedProjectile.transform.position = position;
            syncedProjectile.enabled = true;
            
            
            var cmd = ShootCommand.Obtain(this.Space.OrbitLogic);
            cmd.FireDirection = direction;
            cmd.SpawnPosition = position;
            cmd.ProjectilePrefab = syncedProjectile;
            cmd.SyncId = projectileId;
            cmd.TargetId = targetId;
            cmd.TimeStamp = NetHook.NetGetCurTimestamp();
            cmd.ShotConfig = shot;
            cmd.LocalFiredProjectile = false;
            cmd.PmiTimeStamp = info.SentServerTime;
            this.StartCoroutine(CombatUtils.DelaySpawn(cmd));
        }

        /// <summary>
        /// With one or more mods, it builds a fresh multiply-mode value and multiplies in each
        /// slot's BaseValue in slot order.
        /// </summary>
        private static ModifiableFloat BuildLevelDamage(ModifiableFloat source)
        {
            // A damage with no level mods is kept as it is.
            if (source.ModCount == 0) return source;
            var damage = new ModifiableFloat(default, ModifiableFloat.ModOp.Multiply);
            for (var i = 0; i < source.ModCount; i++)
            {
                damage.Mul(source.levelModStats[i].BaseValue);
            }
            return damage;
        }

        /// <summary>
        /// Each axis gets a uniform offset across its full spread, centred on zero, which is then
        /// scaled by 0.7. With a horizontal spread of 10, the raw yaw lies in -5..5 and the applied
        /// yaw in -3.5..3.5. Vertical spread becomes pitch (Euler x) and horizontal spread becomes
        /// yaw (Euler y).
        /// </summary>
        public static Quaternion GetRandomRotation(float angleSpreadVertical, float angleSpreadHorizontal)
        {
            const float spreadReduction = 0.30f;
            const float spreadScale = 1 - spreadReduction;
            float horizontal = Random.value * angleSpreadHorizontal - angleSpreadHorizontal * 0.5f;
            float vertical = Random.value  * angleSpreadVertical - angleSpreadVertical * 0.5f;
            return Quaternion.Euler(vertical * spreadScale, horizontal * spreadScale, 0);
        }
        
        #endregion Methods
    }
}
