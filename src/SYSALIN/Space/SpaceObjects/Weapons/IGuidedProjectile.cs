/*
 * A projectile with a settable target, aimed automatically or manually according to its targeting
 * mode.
 */
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Space.SpaceObjects.Weapons
{
	public enum ProjectileTargetingMode
	{
		Automatic,
		Manual
	}

	public interface IGuidedProjectile : IProjectile
	{
		IOrbitObject Target { get; set; }
		ProjectileTargetingMode TargetingMode { get; set; }
	}
}
