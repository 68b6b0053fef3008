using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The spin-up feeder's timing, its camera feedback and the figures its barrel effects read.
	/// </summary>
	public partial class WeaponFeederSpinUp
	{
		/// <summary>
		/// Seconds a full spin up takes.
		/// </summary>
		public float FireCooldownTime = 1f;

		/// <summary>
		/// Bounds the barrel effects use to scale the spin: progress is (current + min) / (max + min).
		/// </summary>
		public float SpinUpMin = 0f;
		public float SpinUpMax = 1f;

		/// <summary>
		/// Camera feedback of this weapon's shots; the feeder does not fire without it.
		/// </summary>
		public WeaponFireFeedback FireModule;

		/// <summary>
		/// Effects played while the feeder fires during spin up; stopped when the barrel sets up.
		/// </summary>
		public List<ParticleSystem> ShootingWhileSpinningBeginEffect = new List<ParticleSystem>();

		/// <summary>
		/// Raised when a spin up starts.
		/// </summary>
		public UnityEvent OnStartSpinUp = new UnityEvent();

		/// <summary>
		/// Set when the spin state changed this step, so that it is synced.
		/// </summary>
		[System.NonSerialized]
		public bool dirty;

		public float CurrentSpinUp => spinUpAmount;

		public bool IsSpinningUp => isSpinningUp;

		/// <summary>
		/// Fires the barrels one after another, one barrel a call, spaced by the fire rate.
		/// </summary>
		public void FireNextBarrel(float timeOffset)
		{
			var barrels = CompositeWeaponModule.barrelList;
			if (barrels.Count == 0)
				return;

			if (fireCooldown <= 0f)
				fireCooldown = -timeOffset / Mathf.Max(FireRate, 0.05f);

			readyToFire = false;

			var barrelToFire = firingBarrelIndex % barrels.Count;
			if (barrels[barrelToFire].CanFire())
			{
				if (!isSpinningUp)
					OnStartSpinUp.Invoke();
				barrels[barrelToFire].TriggerFire();
				firingBarrelIndex = (firingBarrelIndex + 1) % barrels.Count;
			}
			else
			{
				readyToFire = true;
			}

			if (!readyToFire)
				fireCooldown += 1f / Mathf.Max(FireRate, 0.05f);
		}
	}
}
