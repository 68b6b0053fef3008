using System;
using SYSALIN.Ship.Modules.Weapons;
using Gameplay.CompositeWeapons;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// Feeder that fires barrels per FireMode each time a shot is requested, and on its own each
	/// physics step in continuous mode.
	/// </summary>
	public class WeaponFeederContinous : WeaponFeederBase
	{
		/// <summary>
		/// Raised when continuous fire hits its time limit, and when it has recovered from it.
		/// </summary>
		public UnityEngine.Events.UnityEvent OnMaxFire = new UnityEngine.Events.UnityEvent();
		public UnityEngine.Events.UnityEvent OnPostFireRecover = new UnityEngine.Events.UnityEvent();
		public System.Collections.Generic.List<ParticleSystem> OnStartContinuousFireEffect = new System.Collections.Generic.List<ParticleSystem>();

		public BarrelFireMode FireMode = BarrelFireMode.SalvoFire;

		// Alternating fire
		public int firingBarrelIndex;
		public bool fireEven;
		// Continuous fire
		public float fireCooldown;
		public bool readyToFire;
		
		[FormerlySerializedAs("ContinuosFire")] public bool ContinuousFire;
		
		public override void StartShoot()
		{
			if(!CompositeWeaponModule.IsShooting)
				CompositeWeaponModule.SignalStartSalvo();
			
			CompositeWeaponModule.IsShooting = true;
			CompositeWeaponModule.ShotStartTimestamp = Time.time;

			if (FireMode == BarrelFireMode.AlternatingFire)
			{
				firingBarrelIndex = 0;
				fireEven = true;
			}

			// With ContinuousFire on and a parent module, the first shot is left to FixedUpdate;
			// otherwise this fires once right away.
			if (this.WeaponBase == null || !ContinuousFire)
			{
				TryShoot();
			}
		}

		public override void StopShoot()
		{
			if (CompositeWeaponModule == null)
				return;
			
			if(CompositeWeaponModule.IsShooting)
				CompositeWeaponModule.SignalEndSalvo();
			
			CompositeWeaponModule.IsShooting = false;
		}
		
		public void StartSecondary()
		{
			if (CompositeWeaponModule == null)
				return;

			if (!CompositeWeaponModule.IsShootingSecondary)
			{
				CompositeWeaponModule.SignalStartSalvo();
			}
			
			CompositeWeaponModule.IsShootingSecondary = true;
			CompositeWeaponModule.SecondaryShootStartTimestamp = Time.time;
		}

		public void StopSecondary()
		{
			if (CompositeWeaponModule == null)
				return;
			
			if(CompositeWeaponModule.IsShootingSecondary)
				CompositeWeaponModule.SignalEndSalvo();
			
			CompositeWeaponModule.IsShootingSecondary = false;
		}

		public override void FixedUpdate()
		{
			if (FireMode == BarrelFireMode.ContinousFire && ContinuousFire)
			{
				if (CompositeWeaponModule.IsShooting)
				{
					fireCooldown -= Time.deltaTime;
					// readyToFire lets the next step retry a barrel that could not fire, without
					// waiting out the cooldown.
					if (fireCooldown <= 0f || readyToFire)
					{
						TryShoot();
					}
				}
			}
		}

		public void TryShoot(bool singleShot = false)
		{
			if (FireMode == BarrelFireMode.SalvoFire)
			{
				foreach (var barrel in CompositeWeaponModule.barrelList)
				{
					if (!barrel.CanFire()) continue;
					
					barrel.TriggerFire();

					if (!singleShot)
						continue;
					
					// fire only one weapon
					break;
				}
			}
			else if (FireMode == BarrelFireMode.LinearFire)
			{
				FireNextBarrel(-CompositeWeaponModule.DisplacementBetweenBarrels.x);
			}
			else if (FireMode == BarrelFireMode.AlternatingFire)
			{
				FireAlternatingBarrels(-CompositeWeaponModule.DisplacementBetweenBarrels.x);
			}
			else if (FireMode == BarrelFireMode.ContinousFire)
			{
				FireNextBarrel(deltaTime);
			}
		}

		// Fires from each barrel in consecutive order, with a time offset. Intended to be used with ContinousFire mode clicked on
		public void FireNextBarrel(float timeOffset)
		{
			if (fireCooldown <= 0f)
			{
				// A negative timeOffset gives a positive starting cooldown. FireRate is floored at
				// 0.05, so the spacing is at most 20 seconds per shot.
				fireCooldown = -timeOffset / Mathf.Max(FireRate, 0.05f);
			}
			
			readyToFire = false;

			for (var i = 0; i < CompositeWeaponModule.barrelList.Count; i++)
			{
				// Only the barrel at firingBarrelIndex is tried; the loop body always breaks on
				// its first pass.
				var barrelToFire = firingBarrelIndex % CompositeWeaponModule.barrelList.Count;

				if (CompositeWeaponModule.barrelList[barrelToFire].CanFire())
				{
					CompositeWeaponModule.barrelList[barrelToFire].TriggerFire();
					// Increment to next barrel for the next shot wanted
					firingBarrelIndex = (firingBarrelIndex + 1) % CompositeWeaponModule.barrelList.Count;
					break;
				}

				// The barrel was not ready, so the index stays and the same barrel is retried next
				// step.
				readyToFire = true;
				break;
			}

			// Retry is only wanted in continuous mode; otherwise the flag is cleared.
			readyToFire &= ContinuousFire;
			// Cooldown grows by one interval per call that is not a retry, e.g. FireRate 4 adds 0.25 seconds.
			if (!readyToFire)
				fireCooldown += 1f / Mathf.Max(FireRate, 0.05f);
		}

		// Fires in alternating barrel 'pairs', left then right then left then right. Intended to be used with ContinuousFire mode clicked off
		public void FireAlternatingBarrels(float timeOffset)
		{
			var barrelsToFire = CompositeWeaponModule.barrelList.Count;

			if (firingBarrelIndex == 0)
			{
				// Starts from the last barrel on even volleys and the one before it on odd
				// volleys; with 4 barrels that is index 3 or 2.
				firingBarrelIndex = fireEven ? CompositeWeaponModule.barrelList.Count - 1 : CompositeWeaponModule.barrelList.Count - 2;
			}

			for (var i = 0; i < barrelsToFire; i += 2)
			{
				var barrel = firingBarrelIndex % CompositeWeaponModule.barrelList.Count;
				// A negative remainder only occurs with a single barrel on an odd volley (index
				// -1), which maps to the last barrel.
				barrel = barrel < 0 ? CompositeWeaponModule.barrelList.Count - 1 : barrel;
				CompositeWeaponModule.barrelList[barrel].TriggerFire();

				firingBarrelIndex = firingBarrelIndex + 2;
			}

			// Resetting to 0 makes the next call recompute its start from fireEven.
			firingBarrelIndex = 0;
			fireEven = !fireEven;
		}
	}
}
