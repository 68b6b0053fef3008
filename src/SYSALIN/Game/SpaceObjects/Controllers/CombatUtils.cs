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
        /// Waits out what is left of the network delay of a shot fired elsewhere, then puts the
        /// projectile at the spawn point facing the fire direction and gives the command back.
        /// </summary>
        /// <summary>
        /// Raised with the command and its projectile once a delayed spawn has put it in place.
        /// </summary>
        public static event System.Action<ShootCommand, SYSALIN.Space.Projectiles.SyncedProjectile> ProjectileSpawned;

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

            var projectile = command.ProjectilePrefab;
            if (projectile != null)
            {
                projectile.transform.position = command.SpawnPosition;
                if (command.FireDirection != Vector3.zero)
                {
                    projectile.transform.rotation = Quaternion.LookRotation(command.FireDirection);
                }
                projectile.enabled = true;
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
