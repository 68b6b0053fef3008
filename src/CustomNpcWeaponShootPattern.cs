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
}
