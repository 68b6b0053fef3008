using System;
using UnityEngine;
using ResourceAssets;
using Gameplay.Utilities;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using SYSALIN.Space;

namespace Gameplay.CompositeWeapons {
	/// <summary>
	/// CanFire must return 0 or less to block firing; feeders treat any positive value as the
	/// projectile allowance.
	/// </summary>
	public abstract partial class WeaponMagazine : WeaponElement, IDescriptiveModifierSource {
        /// <summary>
        /// Name of the magazine, how it shows up in the UI.
        /// </summary>
		[SerializeField] public DefaultableLocalizedString magazineName;

        /// <summary>
        /// Integrity check, do we need a magazine or can we continue operations without one?
        /// </summary>
		[NonSerialized] public bool MagazineRequired = true;

        /// <summary>
        /// TriggerFire consumes the magazine's ammo for the projectiles shot.
        /// </summary>
		public virtual bool TriggerFire(int projectilesShot) => true;
        /// <summary>
        /// CanFire returns the amount of projectiles the gun is capable of shooting. Either 0, 1, or the amount of shots left in the magazine.
        /// </summary>
        public abstract int CanFire();

		/// <summary>
		/// Whether the trigger is held; the feeder passes it on as it changes.
		/// </summary>
		[NonSerialized] public bool ShootEngaged;

		public virtual void ShootEngageState(bool engaged) => ShootEngaged = engaged;

		public void DisableMagazineRequirements() => MagazineRequired = false;

		public void ReenableMagazineRequirements() => MagazineRequired = true;

		#region modifier source interface

		/// <summary>
		/// IDescriptiveModifier impl
		/// </summary>
		/// <return> returns the magazine display name. </return>
		public string GetHeader() {
			return magazineName.String;
		}

		/// <summary>
		/// IDescriptiveModifier impl
		/// </summary>
		/// <returns> returns the magazine's description. </returns>
		public string GetDescription() {
			// Always empty; only the header carries the localized name.
			return string.Empty;
		}
        #endregion
    }
}
