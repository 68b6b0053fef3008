using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The forward projectile's speed, its owner check and what happens when it hits or expires.
	/// </summary>
	public partial class ForwardWeaponProjectile
	{
		/// <summary>
		/// A copy this client does not own only shows the projectile.
		/// </summary>
		public bool IsClient => !LocalOwned;

		public float speed => Speed;

		/// <summary>
		/// Hits what the object carries at the point, or the environment when it carries
		/// nothing that takes hits, and ends the projectile.
		/// </summary>
		public void OnHit(GameObject target, Vector3 point)
		{
			var normal = -transform.forward;
			var hitReceiver = target != null ? target.transform.SharedComponent<IHitReceiver>() : null;
			var damageReceiver = target != null ? target.transform.SharedComponent<IDamageReceiver>() : null;

			if (hitReceiver != null)
				ImpactHitReceiver(hitReceiver, point, normal);
			else if (damageReceiver != null)
				ImpactDamageReceiver(damageReceiver, point, normal, 1f);
			else if (target != null)
				ImpactEnvironment(point, normal);

			OnCollision?.Invoke(point);
			Destroy(gameObject);
		}
	}
}
