/*
 * Component holding a required SyncedProjectile and an effect object; Unity auto-adds the
 * projectile component.
 */
using UnityEngine;
using SYSALIN.Game;
using SYSALIN.Client.Utils;
using SYSALIN.Space.Projectiles;
using FMODUnity;

[RequireComponent(typeof(SyncedProjectile))]
public class ProjectileEOLEffect : MonoBehaviour {
	[SerializeField]
	public SyncedProjectile _syncedProjectile;
	[SerializeField]
	public GameObject effect;
}
