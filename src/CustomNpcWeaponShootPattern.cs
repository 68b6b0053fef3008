using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

public abstract class CustomNpcWeaponShootPattern
{
	/// <summary>
	/// Each tuple holds two vectors, one entry per projectile for this volley.
	/// </summary>
	public abstract List<(Vector3, Vector3)> GetShootDirections(Vector3 spawnPosition, Vector3 targetDirection);
	public abstract int TotalProjectilesToShoot();

	/// <summary>
	/// How many projectiles one volley fires.
	/// </summary>
	public int ProjectileForceDirectionCount => TotalProjectilesToShoot();

	/// <summary>
	/// The direction of each projectile of a volley relative to the weapon, for a target straight
	/// ahead.
	/// </summary>
	public IEnumerable<Vector3> ProjectileForceDirections
	{
		get
		{
			foreach ((Vector3 _, Vector3 direction) in GetShootDirections(Vector3.zero, Vector3.forward))
			{
				yield return direction;
			}
		}
	}
}
