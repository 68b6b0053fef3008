/*
 * Moves a persistent projectile straight along its forward axis on the non-client side. Each
 * ShootTick raycasts the distance covered in one physics step against the damageable layer before
 * moving, so a hit is reported instead of passing through. An offset larger than one physics step
 * is deferred through LatePostInit, one frame at a time, until it fits. FixedUpdate ends the
 * projectile with a null hit once a positive lifetime runs out.
 */
using System.Collections;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	[RequireComponent(typeof(Rigidbody))]
	public partial class ForwardWeaponProjectile : WeaponProjectile
	{
		public float raycastDistance;
		public Rigidbody Body;
		public float lifetime;

		public void Reset()
		{
			Body = GetComponent<Rigidbody>();
		}

		public override void ShootTick(float timeOffset)
		{
			if (IsClient)
				return;
			
			if (timeOffset > Time.fixedDeltaTime)
			{
				StartCoroutine(LatePostInit(timeOffset));

				return;
			}

			if (Body == null)
				return;

			var origin = transform.position + Body.linearVelocity * 0.0f;

			// Cast length is the step distance covered this physics step.
			if (CheckForCollision(origin, transform.forward, speed * Time.fixedDeltaTime))
				return;

			Body.MovePosition(transform.position + transform.forward * (speed * Time.fixedDeltaTime));
		}

		public override bool PersistentProjectile => true;

		public void FixedUpdate()
		{
			if (lifetime <= 0.0f) return;

			lifetime -= Time.fixedDeltaTime;
			
			if (lifetime <= 0.0f)
				OnHit(null, transform.position);
		}

		public bool CheckForCollision(Vector3 startPoint, Vector3 direction, float distance)
		{
			int layerMask = (1 << (int) WeaponLayers.DamagableLayer);

			if(!Physics.Raycast(startPoint, direction, out var hit, distance, layerMask))
				return false;
			
			// The reported point is pushed 0.1 units past the hit surface along the travel
			// direction.
			var pos = hit.point + direction * 0.1f;
			OnHit(hit.collider.gameObject, pos);
			
			return true;
		}

		public void OnDrawGizmos()
		{
			if(Body == null) return;
			Gizmos.DrawRay(transform.position, Body.linearVelocity.normalized);
		}

		public IEnumerator LatePostInit(float timeOffset)
		{
			yield return null;
			
			// For example, an offset of 0.05 with a fixedDeltaTime of 0.02 and frames of 0.016
			// defers twice, to 0.034 and then 0.018, before it moves.
			ShootTick(timeOffset - Time.deltaTime);
		}
	}
}
