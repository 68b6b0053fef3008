/*
 * A guided projectile that records its launcher module, kept out of serialization, and a cached
 * target lock component.
 */
using System;
using SYSALIN.Ship.Modules.PayloadLauncher;
using SYSALIN.Ship.TargetLocking;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using UnityEngine;

public class Missile : GuidedProjectile
{
	[NonSerialized]
	public PayloadLauncherModule Launcher;
	public TargetLockComponent cachedTargetLockComponent;
}
