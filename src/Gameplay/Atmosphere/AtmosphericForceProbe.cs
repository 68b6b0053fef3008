/*
 * Carries the draft velocity that Atmosphere adds up per room; Velocity returns it for
 * AtmosphereForce.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	public partial struct AtmosphericForceProbe
	{
		public Vector3 PressureDeltaVelocity;

		public Vector3 Velocity
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this.PressureDeltaVelocity;
		}
	}
}
