using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Core
{
    /// <summary>
    /// The weapons of the players' ships, found by player and launcher, and the launch of this
    /// client's own synced projectiles.
    /// </summary>
    public class ShipShootingFacade
    {
        public static ShipShootingFacade Instance { get; } = new ShipShootingFacade();

        private readonly List<ShipWeaponSource> sources = new List<ShipWeaponSource>();

        public void Register(ShipWeaponSource source)
        {
            if (source != null && !sources.Contains(source))
            {
                sources.Add(source);
            }
        }

        public void Unregister(ShipWeaponSource source)
        {
            sources.Remove(source);
        }

        /// <summary>
        /// The weapon with the launcher id on the ship of the player; null when there is none.
        /// </summary>
        public ShipWeaponSource GetWeaponSourceByActorNumberAndLauncherId(int actorNumber, int launcherId)
        {
            sources.RemoveAll(source => source == null);
            return sources.Find(source => source.ActorNumber == actorNumber && source.launcherId == launcherId);
        }

        /// <summary>
        /// Fires this client's own projectile of the shot from its weapon, the same way the other
        /// clients fire their copies.
        /// </summary>
        public void LaunchClientProjectile(int shotIdx, Vector3 position, Vector3 direction, int targetId, int launcherId)
        {
            int actorNumber = PhotonNetwork.LocalPlayer != null ? PhotonNetwork.LocalPlayer.ActorNumber : 0;
            ShipWeaponSource source = GetWeaponSourceByActorNumberAndLauncherId(actorNumber, launcherId);
            ClientProjectile projectile = ClientProjectileManager.Instance.GetPlayerProjectile(actorNumber, shotIdx);
            if (source == null || projectile == null)
            {
                return;
            }

            projectile.transform.position = position;
            projectile.transform.forward = direction;
            projectile.transform.localScale = Vector3.one;
            projectile.SetStats(source.damage, source.energyDamage);
            projectile.TargetSystemId = targetId;
            projectile.SetLauncherId(launcherId);
            if (source.AttachedWeaponSource != null && source.AttachedWeaponSource.MuzzleVFXCore != null)
            {
                source.AttachedWeaponSource.MuzzleVFXCore.Play();
            }

            projectile.Fire(source.shipAIM);
        }
    }
}
