using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Core
{
    /// <summary>
    /// A weapon of a player's ship that launches synced projectiles: whose it is, its launcher
    /// id, the damage its shots deal and where it aims. The projectiles it holds go to its
    /// player's pool.
    /// </summary>
    public class ShipWeaponSource : MonoBehaviour
    {
        [SerializeField]
        public int launcherId;
        [SerializeField]
        public float damage;
        [SerializeField]
        public float energyDamage;
        [SerializeField]
        public AttachedWeaponSource AttachedWeaponSource;
        [SerializeField]
        public Transform shipAIM;

        /// <summary>
        /// The actor number of the player whose ship carries the weapon: the owner of the ship's
        /// network view.
        /// </summary>
        public int ActorNumber;

        public void OnEnable()
        {
            PhotonView view = GetComponentInParent<PhotonView>();
            if (view != null)
            {
                ActorNumber = view.OwnerActorNr;
            }

            ShipShootingFacade.Instance.Register(this);
            foreach (ClientProjectile projectile in GetComponentsInChildren<ClientProjectile>(true))
            {
                ClientProjectileManager.Instance.AddToPool(ActorNumber, projectile);
            }
        }

        public void OnDisable()
        {
            ShipShootingFacade.Instance.Unregister(this);
        }
    }
}
