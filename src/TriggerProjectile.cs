/*
 * A synced projectile that uses a rigidbody and trigger callbacks. It tracks accumulated time and
 * per-receiver accumulated damage, plus a collision flag and a constant interval of 1 for
 * distributing damage.
 */
using System.Collections.Generic;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using UnityEngine;

public partial class TriggerProjectile : SyncedProjectile
{
	public Rigidbody Rigidbody;
	public float accumulatedTime;
	public Dictionary<IHitReceiver, float> accumulatedDamage;
	public bool alreadyCollided;
	public const float INTERVAL_DAMAGE_DISTRIBUTION = 1f;

	public override void FixedUpdate() { }

	public override void ImpactEnvironment(Vector3 impactPoint, Vector3 normal) { }

	public void OnTriggerEnter(Collider other) { }

	public void OnTriggerStay(Collider other) { }
}
