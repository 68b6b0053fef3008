/*
 * Builds up a spin-up value while the trigger is held and only fires once it reaches 1.
 * FixedUpdate raises spinUpAmount once FireCooldownTime has passed since StartShoot. Otherwise it
 * lowers the value at the same rate divided by SpinDownMultiplier, never below 0, and a
 * BulletMagazine reload zeroes it. The SpinUpAmount setter caps the value at 1 and raises events
 * when it crosses SpinUpThreshold and 1. TryShoot dispatches on FireMode, and in ContinousFire
 * mode FixedUpdate calls it whenever the cooldown runs out or readyToFire is set.
 */
using SYSALIN.Ship.Modules.Weapons;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
	public partial class WeaponFeederSpinUp : WeaponFeederBase
	{
		public UnityEvent<bool> OnOverloadWarning;
		public UnityEvent OnOverloadStart;
		public UnityEvent OnOverloadEnd;

		public BarrelFireMode FireMode = BarrelFireMode.SalvoFire;
		public float SpinUpThreshold;
		public float SpinDownMultiplier;
		public float fireCooldown;
		public int firingBarrelIndex;
		public bool fireEven;
		public float spinUpAmount;
		public bool isSpinningUp;
		public bool isOverloaded;
		public float overload;
		public float overloadPenaltyTimestamp;
		public bool readyToFire;

		public float SpinUpAmount
		{
			get => spinUpAmount;
			set
			{
				const float threshold = 1.0f;
				// Clamp spin up amount

				var previousSpinUpAmount = spinUpAmount;
				
				// The wide lower bound lets negative values through until FixedUpdate resets them
				// to 0.
				spinUpAmount = Mathf.Clamp(value, -100000.0f, 1.0f);

				// Each check compares the old and new value, so an event fires once per crossing
				// and not on every step.
				if (previousSpinUpAmount < SpinUpThreshold && spinUpAmount >= SpinUpThreshold)
				{
					OnOverloadWarning.Invoke(true);
				}
				else if (previousSpinUpAmount >= SpinUpThreshold && spinUpAmount < SpinUpThreshold)
				{
					OnOverloadWarning.Invoke(false);
				}
				
				if (previousSpinUpAmount < threshold && spinUpAmount >= threshold)
				{
					OnOverloadStart.Invoke();
				}
				else if (previousSpinUpAmount >= threshold && spinUpAmount < threshold)
				{
					OnOverloadEnd.Invoke();
				}
			}
		}

		public override void FixedUpdate()
		{
			if (isSpinningUp && (Time.time - overloadPenaltyTimestamp) > FireCooldownTime)
			{
				// For example, FireCooldownTime 0.5 and deltaTime 0.02 add 0.04 per step, which
				// reaches 1 after 25 steps.
				SpinUpAmount += 1 / (FireCooldownTime / deltaTime);
				dirty = true;
			}
			else
			{
				// With SpinDownMultiplier 2 in that example, this removes 0.02 per step.
				SpinUpAmount -= 1 / (FireCooldownTime / deltaTime * SpinDownMultiplier);

				if (SpinUpAmount < 0.0f)
				{
					SpinUpAmount = 0.0f;
				}

				dirty = true;
			}

			// This runs after the update above, so a reload overrides any spin-up gained this
			// step.
			if (IsReloading())
			{
				isSpinningUp = false;
				SpinUpAmount = 0;
			}

			if (FireMode != BarrelFireMode.ContinousFire)
				return;
			
			if (!CompositeWeaponModule.IsShooting) 
				return;
				
			fireCooldown -= deltaTime;
			
			if (fireCooldown <= 0f || readyToFire)
			{
				TryShoot();
			}
		}

		public override void StartShoot()
		{
			CompositeWeaponModule.IsShooting = true;
			isSpinningUp = true;
			// FixedUpdate waits FireCooldownTime from this stamp before spin-up starts.
			overloadPenaltyTimestamp = Time.time;
			readyToFire = true;

			if (FireMode == BarrelFireMode.AlternatingFire)
			{
				firingBarrelIndex = 0;
				fireEven = true;
			}
		}

		public override void StopShoot()
		{
			CompositeWeaponModule.IsShooting = false;
			isSpinningUp = false;
		}

		public void TryShoot()
		{
			if (CompositeWeaponModule.barrelList.Count == 0 || FireModule == null)
			{
				return;
			}

			FireModule.RemoveRadialFov();

			// Outside ContinousFire mode, a shot goes ahead only when overload matches
			// UniversalTime within Epsilon.
			if (Mathf.Abs(overload - UniversalTimeProvider.UniversalTime) > Mathf.Epsilon && FireMode != BarrelFireMode.ContinousFire)
			{
				return;
			}

			if (isSpinningUp && SpinUpAmount >= 1.0f)
			{
				FireModule.RemoveBlur();

				if (FireMode == BarrelFireMode.SalvoFire)
				{
					var count = 0;

					foreach (var barrel in CompositeWeaponModule.barrelList)
					{
						if (!barrel.CanFire())
							continue;
						
						count += barrel.TriggerFire();
					}

					// Only a salvo that fired at least one barrel resets spin-up and applies
					// recoil, scaled by the summed TriggerFire results.
					if (count > 0)
					{
						isSpinningUp = false;
						SpinUpAmount = 0;

						if (CompositeWeaponModule.pointsOfForce.Length > 0)
						{
							foreach (var pof in CompositeWeaponModule.pointsOfForce)
							{
								pof.PerformRecoil(count);
							}
						}

						FOVManager.Instance.AddModuleForce(FireModule);
					}
					
					return;
				}
				
				if (FireMode == BarrelFireMode.LinearFire)
				{
					FireNextBarrel(-CompositeWeaponModule.DisplacementBetweenBarrels.x);
					FOVManager.Instance.AddModuleForceAndActivateSpin(FireModule);
					return;
				}

				if (FireMode == BarrelFireMode.AlternatingFire)
				{
					FireAlternatingBarrels(-CompositeWeaponModule.DisplacementBetweenBarrels.x);
					FOVManager.Instance.AddModuleForceAndActivateSpin(FireModule);
					return;
				}

				if (FireMode == BarrelFireMode.ContinousFire)
				{
					isSpinningUp = true;
					FireNextBarrel(deltaTime);
					FOVManager.Instance.AddModuleForce(FireModule);
					return;
				}

				// Reached only by a FireMode that matches none of the checks above. Every ready
				// barrel fires between the salvo start and end signals.
				CompositeWeaponModule.SignalStartSalvo();
				
				foreach (var weaponBarrel in CompositeWeaponModule.barrelList)
				{
					if (!weaponBarrel.CanFire())
						continue;

					weaponBarrel.TriggerFire();
					isSpinningUp = true;
				}
				
				CompositeWeaponModule.SignalEndSalvo();
				
				FOVManager.Instance.AddModuleForceAndActivateSpin(FireModule);
			}
			else if (!isOverloaded)
			{
				FireModule.OnOverload();
				OnOverloadStart.Invoke();
				FOVManager.Instance.DistortFieldOfView(new Vector2(0.0f, 1.0f), 1.0f, true);
			}
		}

		// Fires in alternating barrel 'pairs', left then right then left then right. Intended to be used with ContinuousFire mode clicked off
		public void FireAlternatingBarrels(float timeOffset)
		{
			var barrelsToFire = CompositeWeaponModule.barrelList.Count;

			if (firingBarrelIndex == 0)
			{
				// With 4 barrels, an even pass starts at index 3 and fires barrels 3 and then 1 (5
				// % 4). An odd pass fires barrels 2 and then 0.
				firingBarrelIndex = fireEven
					? CompositeWeaponModule.barrelList.Count - 1
					: CompositeWeaponModule.barrelList.Count - 2;
			}

			for (var i = 0; i < barrelsToFire; i += 2)
			{
				var barrel = firingBarrelIndex % CompositeWeaponModule.barrelList.Count;
				barrel = barrel < 0 ? CompositeWeaponModule.barrelList.Count - 1 : barrel;
				CompositeWeaponModule.barrelList[barrel].TriggerFire();

				firingBarrelIndex = firingBarrelIndex + 2;
			}

			// The next call picks its start barrel again from the flipped fireEven.
			firingBarrelIndex = 0;
			fireEven = !fireEven;
		}

		/// <summary>
		/// Only a BulletMagazine that is mid-reload counts. Other magazine types never report
		/// reloading here.
		/// </summary>
		public bool IsReloading()
		{
			return CompositeWeaponModule.MagazineModule != null &&
				   CompositeWeaponModule.MagazineModule is BulletMagazine magazine &&
				   magazine.IsReloading;
		}
	}
}
