using SYSALIN.Game;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Core
{
	public class PlayerSyncedProjectilesShooter : MonoBehaviourPun
	{
		public static PlayerSyncedProjectilesShooter Instance { get; set; }
		public void Awake() => Instance = this;

		// Synced from all clients since projectile owner always spawned the projectile
		public void FireProjectile(int shotIdx, Vector3 position, Vector3 direction, int targetId, int launcherId)
		{
			// Fire on all clients but only spawn on projectile owner
			// Projectile owner already spawned the projectile
			photonView.RPC("FireProjectileInternal", RpcTarget.AllViaServer, 
				shotIdx, position, direction, PhotonNetwork.LocalPlayer.ActorNumber, targetId, launcherId);
		}
		
		[PunRPC]
		public void FireProjectileInternal(int shotIdx, Vector3 position, Vector3 direction, int projectileId, int targetId, int launcherId, PhotonMessageInfo info)
		{
			// If projectile owner -> launch projectile
			if(PhotonNetwork.LocalPlayer.ActorNumber == info.Sender.ActorNumber)
			{
				// Projectile owner launch
				ShipShootingFacade.Instance.LaunchClientProjectile(shotIdx, position, direction, targetId, launcherId);
			}
			else // Otherwise farm all other projectiles from pool and fire them
			{
				// Source of projectile
				var source = ShipShootingFacade.Instance.GetWeaponSourceByActorNumberAndLauncherId(info.Sender.ActorNumber, launcherId);
				
				if(source == null)
				{
					Debug.LogError($"Could not find module in player's ({info.Sender.ActorNumber}) ship, that may launch projectiles");
					return;
				}
				
				// Get the projectile based on the index
				var clientProjectile = ClientProjectileManager.Instance.GetPlayerProjectile(projectileId, shotIdx);
				
				if(clientProjectile == null)
				{
					// This and the null source above are only logged; the shot is not retried.
					Debug.LogError($"Could not get projectile from queue with index {shotIdx}");
					return;
				}
			
				Transform projectileTransform = clientProjectile.transform;
				
				// Set values
				projectileTransform.position         = position;
				projectileTransform.forward          = direction;
				// The scale is reset because pooled projectiles may keep the scale of a previous
				// use.
				projectileTransform.localScale       = Vector3.one;
				
				clientProjectile.SetStats(source.damage, source.energyDamage);
				
				// So we can figure out the target system of the projectile on the client
				clientProjectile.TargetSystemId      = targetId;
				
				// Set launcher id
				clientProjectile.SetLauncherId(launcherId);
				
				ParticleCore particleManager = source.AttachedWeaponSource.MuzzleVFXCore;
									
				particleManager?.Play();
				
				// Fire client projectile
				clientProjectile.Fire(source.shipAIM);
			}
		}
	}
}
