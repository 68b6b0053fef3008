/*
 * Sets up a projectile after Photon instantiates it over the network. Same-team objects and
 * projectiles not shot by another player stop after base setup. Other projectiles read their
 * ProjectileData from instantiation slot 4 and are deactivated.
 */
using SYSALIN.Network;
using SYSALIN.Ship.Modules.Weapons;
using Photon.Pun;
using UnityEngine;

namespace Plugins.FenbeRo.Network
{
    public class ProjectilePhotonPrimer : FenbeRoObjectPrimer
    {
        public Rigidbody projectileRigidBody;

        public override void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            base.OnPhotonInstantiate(info);

            if (IsSameTeamObject()) return;
            
            // Check if the shooter is not a local player
            if (!IsFromAnotherPlayer()) return;
            
            object[] instantiationData = info.photonView.InstantiationData;
            
            // This needs at least five instantiation entries. Slot 4 must hold a ProjectileData,
            // or the cast throws.
            ProjectileData projectileData = (ProjectileData) instantiationData[4];

            gameObject.SetActive(false);
        }

        public void ResetProjectileState()
        {
            projectileRigidBody.velocity = Vector3.zero;
        }

        public void SetProjectileVelocity(ProjectileData projectileData)
        {
            // The speed is applied along the object's current facing.
            projectileRigidBody.velocity = GetProjectileSpeed(projectileData) * transform.forward;
        }
        
        public float GetProjectileSpeed(ProjectileData projectileData)
        {
            // Evaluated as (overrideSpeed / fixedDeltaTime) + shipSpeedContribution, turning a
            // per-step distance into per-second. For example, 0.5 / 0.02 = 25, plus 10 gives 35.
            return projectileData.overrideSpeed * 1.0f/Time.fixedDeltaTime + projectileData.shipSpeedContribution;
        }
    }
}
