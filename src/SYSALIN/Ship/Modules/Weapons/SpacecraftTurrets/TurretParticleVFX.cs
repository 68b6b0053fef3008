using UnityEngine;
using System.Runtime.CompilerServices;

namespace SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets
{
	/// <summary>
	/// Drives every particle system in nozzleEffects together; an empty array makes both methods do
	/// nothing.
	/// </summary>
	public class TurretParticleVFX : MonoBehaviour
	{
		public ParticleSystem[] nozzleEffects;
		
		//if the machine gun audio is going to use VFX events, then they will trigger this function
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FireVFX()
		{
			foreach (var effect in nozzleEffects)
			{
				// Play restarts each system, so repeated calls from VFX events retrigger the
				// muzzle effect.
				effect.Play();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StopVFX()
		{
			foreach (var effect in nozzleEffects)
			{
				effect.Stop();
			}
		}
	}
}
