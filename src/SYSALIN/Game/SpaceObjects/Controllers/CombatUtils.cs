using System.Collections;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Shooting helpers of the NPC controllers: firing a shot command once its network delay has
    /// passed, and the short charge before a quick laser.
    /// </summary>
    public static class CombatUtils
    {
        /// <summary>
        /// Seconds a quick laser charges before it fires.
        /// </summary>
        public const float QuickLazerHeatUpTime = 0.25f;

        /// <summary>
        /// Raised with the command and its projectile once a delayed spawn has put it in place.
        /// </summary>
        public static event System.Action<ShootCommand, SYSALIN.Space.Projectiles.SyncedProjectile> ProjectileSpawned;

        /// <summary>
        /// Waits out what is left of the network delay of a shot fired elsewhere, then spawns a copy
        /// of the command's projectile at the spawn point flying along the fire direction, under
        /// the shot's id in the room's registry, and gives the command back.
        /// </summary>

        public static IEnumerator DelaySpawn(ShootCommand command)
        {
            if (!command.LocalFiredProjectile && command.PmiTimeStamp > 0)
            {
                double delay = PhotonNetwork.Time - command.PmiTimeStamp;
                if (delay > 0 && delay < 1)
                {
                    yield return new WaitForSeconds((float)delay);
                }
            }
            else
            {
                yield return null;
            }

            var prefab = command.ProjectilePrefab;
            if (prefab != null)
            {
                var rotation = command.FireDirection != Vector3.zero ? Quaternion.LookRotation(command.FireDirection) : prefab.transform.rotation;
                var projectile = UnityEngine.Object.Instantiate(prefab, command.SpawnPosition, rotation);
                var shooter = (command.Shooter as OrbitLogic)?.OrbitObject;
                projectile.InitialForce = prefab.InitialForce;
                projectile.Size = prefab.Size;
                projectile.Init(shooter, command.SyncId);
                projectile.Velocity = rotation * Vector3.forward * projectile.InitialForce;
                projectile.gameObject.SetActive(true);
                projectile.enabled = true;

                var npcShooter = shooter != null ? shooter.GetComponentInChildren<NpcShooter>() : null;
                if (npcShooter != null)
                {
                    projectile.Initialize(npcShooter);
                }

                var synchronizer = SYSALIN.Space.Projectiles.SyncedProjectilesSynchronizer.Instance;
                if (synchronizer != null && !synchronizer.npcProjectiles.ContainsKey(command.SyncId))
                {
                    synchronizer.RegisterNpcProjectile(projectile);
                }
                ProjectileSpawned?.Invoke(command, projectile);
            }
            command.Release();
        }

        /// <summary>
        /// The laser charges while its target stays; the shooter cannot fire again until then.
        /// </summary>
        public static IEnumerator HeatUpQuickLazer(ShootingEnemyController shooter, SpaceCraft target)
        {
            float end = Time.time + QuickLazerHeatUpTime;
            shooter.nextAvailableTimeToShoot = Mathf.Max(shooter.nextAvailableTimeToShoot, end);
            while (Time.time < end && target != null)
            {
                yield return null;
            }
        }
    }
}
