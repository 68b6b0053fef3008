/*
 * A turret that fires missiles in salvos. Its settings give a spawn transform, a displacement
 * direction, distance and angle between missiles, the missile count per salvo, the time between
 * missiles and the cooldown between salvos. It also tracks the missiles of a salvo and the last
 * salvo timestamp.
 */
using System.Collections.Generic;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Space.Projectiles;
using SYSALIN.Space;
using UnityEngine;
using Sirenix.OdinInspector;
using ResourceAssets;

public class MissileBatteryTurret : Turret
{
	[HeaderAttribute("Weapon Settings")]
	[SerializeField]
	public Transform fireSpawnPosition;
	[SerializeField]
	public Vector3 salvoDisplacementDir;
	[SerializeField]
	public float salvoDisplacementDist;
	[SerializeField]
	public float angleDisplacement;
	[NpcProjectileRef]
	public MonoBehaviourRef projectile;
	[SerializeField]
	public int numMissilePerSalvo;
	[SerializeField]
	public float timeBetweenMissile;
	/// <summary>
	/// An int, like previousSalvoTimestamp, unlike the float timeBetweenMissile.
	/// </summary>
	[SerializeField]
	public int cooldownBetweenSalvos;
	[SerializeField]
	public ParticleSystem missileFireEffect;
	/// <summary>
	/// Readonly fixes only the reference; the list's contents can still change.
	/// </summary>
	public readonly List<SyncedProjectile> _salvoMissiles;
	public int previousSalvoTimestamp;

	public override void Update() { }

	public void FireSalvo() { }

	public override void ProjectileSpawned(SyncedProjectile projectile) { }
}
