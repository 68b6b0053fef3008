/*
 * Holds the settings of an area-damage missile: inner and outer explosion radii, a damage drop-off
 * curve, and flags for damaging friendlies and exploding on timeout.
 */
using SYSALIN.Space;
using ResourceAssets;
using FMODUnity;
using UnityEngine;

public class AOEMissile : Missile
{
	public bool ShouldDamageFriendlies;
	public bool ShouldExplodeOnTimeout;
	public float InnerExplosionRadius;
	public float OuterExplosionRadius;
	public AnimationCurve DamageDropOffCurve;

	public void OnEnable() { }

	public void OnDisable() { }

	public void Explode(Vector3 vector3, Quaternion quaternion) { }

	public void Explode() { }

	public void DamageTargets() { }

	public void TryDamageTarget(OrbitObject candidateTarget) { }
}
