using System;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The magazine as the HUD reads it: whole bullets loaded and held in reserve, reload
	/// progress, and the reload notices under the HUD's names.
	/// </summary>
	public partial class BulletMagazine
	{
		/// <summary>
		/// The spare bullets the magazine reloads from: its reservoir.
		/// </summary>
		public class SpareAmmunition
		{
			private readonly BulletMagazine magazine;

			public SpareAmmunition(BulletMagazine magazine)
			{
				this.magazine = magazine;
			}

			public int spareBulletCount => Mathf.FloorToInt(magazine.reservoirAmmoCount);

			/// <summary>
			/// Takes up to the amount from the reservoir and returns what was taken.
			/// </summary>
			public float TakeAmmo(float amount)
			{
				var taken = Mathf.Min(Mathf.Max(amount, 0f), magazine.reservoirAmmoCount);
				magazine.reservoirAmmoCount -= taken;
				return taken;
			}
		}

		/// <summary>
		/// When set the magazine never runs dry and the HUD shows no count.
		/// </summary>
		public bool infiniteBullets;

		private SpareAmmunition spareAmmunition;

		public SpareAmmunition ammoContainer => spareAmmunition ??= new SpareAmmunition(this);

		/// <summary>
		/// Raised while a reload moves on.
		/// </summary>
		public event Action onReloadUpdated;

		public event Action OnStartReload
		{
			add => OnReloadStarted += value;
			remove => OnReloadStarted -= value;
		}

		public event Action<bool> OnReloadExit
		{
			add => OnReloadCompleted += value;
			remove => OnReloadCompleted -= value;
		}

		public event Action onTriggerOutOfAmmo
		{
			add => OnTryFireWithoutAmmo += value;
			remove => OnTryFireWithoutAmmo -= value;
		}

		public event Action<bool> onActiveReload
		{
			add => OnActiveReloadAttempt += value;
			remove => OnActiveReloadAttempt -= value;
		}

		public int AmmoAsInt => Mathf.FloorToInt(ammoLoaded);

		public int capacity => Mathf.FloorToInt(MaxLoadedBullets);

		public int reservoirAmount => Mathf.FloorToInt(reservoirAmmoCount);

		/// <summary>
		/// Whole bullets held in reserve.
		/// </summary>
		public int reserve
		{
			get => Mathf.FloorToInt(reservoirAmmoCount);
			set => reservoirAmmoCount = Mathf.Clamp(value, 0f, ReservoirCapacity);
		}

		/// <summary>
		/// Where in the reload the active-reload window starts, and the share of the magazine a
		/// reload must reach.
		/// </summary>
		public float reloadStart => activeReloadStart;

		public float reloadThreshold => ActiveReloadThreshold.Value;

		public bool IsOutOfAmmo() => !infiniteBullets && ammoLoaded < AmmoCostCheckThreshold;

		public bool IsLoaded() => !IsOutOfAmmo();

		/// <summary>
		/// How far the reload has come, from 0 to 1.
		/// </summary>
		public float GetReload() => Mathf.Clamp01(_reloadProgress);

		/// <summary>
		/// Loads bullets, up to what the magazine holds.
		/// </summary>
		public void AddAmmo(int bullets)
		{
			ammoLoaded = Mathf.Min(ammoLoaded + Mathf.Max(bullets, 0), MaxLoadedBullets);
			onReloadUpdated?.Invoke();
		}
	}
}
