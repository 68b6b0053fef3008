using System;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The module a projectile barrel is assigned to, as its effects read it: which kind of
	/// feeder drives it, its fire rate, its charge and spin notices, and where its ammunition
	/// comes from.
	/// </summary>
	public partial class WeaponBarrelProjectile
	{
		/// <summary>
		/// The mount that supplies the barrel's ammunition.
		/// </summary>
		public class MountPoint
		{
			public Component ConsumableProvider;
		}

		/// <summary>
		/// The barrel's ammunition and where it is mounted.
		/// </summary>
		public class AmmoModule
		{
			public MountPoint AssignedMountPoint = new MountPoint();
		}

		/// <summary>
		/// The fire rate's spin multiplier notice.
		/// </summary>
		public class RateOfFireView
		{
			private readonly WeaponBarrelProjectile barrel;

			public RateOfFireView(WeaponBarrelProjectile barrel)
			{
				this.barrel = barrel;
			}

			/// <summary>
			/// Raised with the spin-up share whenever the spin changes the rate.
			/// </summary>
			public event Action<float> MultiplierAdded
			{
				add => barrel.OnSpinUpChanged += value;
				remove => barrel.OnSpinUpChanged -= value;
			}
		}

		/// <summary>
		/// The charge of a charge-up feeder: raised with whether it fires and the power.
		/// </summary>
		public class ChargedTimerView
		{
			public UnityEvent<bool, int> OnValueUpdated = new UnityEvent<bool, int>();
		}

		public class AssignedModuleView
		{
			private readonly WeaponBarrelProjectile barrel;
			private RateOfFireView rateOfFire;
			private ChargedTimerView chargedTimer;
			private UnityEvent overloadWarningStarted;
			private UnityEvent overloadWarningStopped;
			private AmmoModule ammoModule;

			public AssignedModuleView(WeaponBarrelProjectile barrel)
			{
				this.barrel = barrel;
			}

			public bool HasChargeUpFeeder => barrel._chargeUpFeeder != null;

			public bool HasSpinupFeeder => barrel._spinUpFeeder != null;

			public bool HasOverheatingFeeder => barrel.WeaponBase != null && barrel.WeaponBase.MagazineModule is HeatsinkMagazine;

			public bool HasPostFireRecoveryFeeder => barrel._beamFeeder != null && barrel._beamFeeder.ContinuosFirePostFireDelay;

			public bool HasRecoilFeeder => barrel.WeaponBase != null && barrel.WeaponBase.pointsOfForce != null && barrel.WeaponBase.pointsOfForce.Length > 0;

			/// <summary>
			/// The module's fire rate before modifiers.
			/// </summary>
			public float BaseFireRate => barrel.WeaponBase != null ? barrel.WeaponBase.FireRate.BaseValue : 0f;

			public RateOfFireView RateOfFire => rateOfFire ??= new RateOfFireView(barrel);

			public ChargedTimerView ChargedTimer
			{
				get
				{
					if (chargedTimer == null)
					{
						chargedTimer = new ChargedTimerView();
						if (barrel._chargeUpFeeder != null && barrel._chargeUpFeeder.OnChargeUpAndFire != null)
							chargedTimer.OnValueUpdated = barrel._chargeUpFeeder.OnChargeUpAndFire;
					}
					return chargedTimer;
				}
			}

			/// <summary>
			/// The spin-up feeder reaching and leaving its overload; empty events without one.
			/// </summary>
			public UnityEvent SpinUpStarted => barrel._spinUpFeeder != null && barrel._spinUpFeeder.OnOverloadStart != null ? barrel._spinUpFeeder.OnOverloadStart : new UnityEvent();

			public UnityEvent SpinUpStopped => barrel._spinUpFeeder != null && barrel._spinUpFeeder.OnOverloadEnd != null ? barrel._spinUpFeeder.OnOverloadEnd : new UnityEvent();

			public UnityEvent OverloadWarningStarted
			{
				get
				{
					EnsureWarningEvents();
					return overloadWarningStarted;
				}
			}

			public UnityEvent OverloadWarningStopped
			{
				get
				{
					EnsureWarningEvents();
					return overloadWarningStopped;
				}
			}

			/// <summary>
			/// Where the barrel's ammunition comes from: the module's magazine; a beam's also tells
			/// of its longest charge.
			/// </summary>
			public AmmoModule AssignedAmmoModule
			{
				get
				{
					if (ammoModule == null)
					{
						if (barrel._beamFeeder != null)
						{
							var beamModule = new AmmoBeamModule();
							if (barrel._beamFeeder.OnMaxFire != null)
								beamModule.MaximumChargeUpEvent = barrel._beamFeeder.OnMaxFire;
							ammoModule = beamModule;
						}
						else
						{
							ammoModule = new AmmoModule();
						}
					}

					ammoModule.AssignedMountPoint.ConsumableProvider = barrel.WeaponBase != null ? barrel.WeaponBase.MagazineModule : null;
					return ammoModule;
				}
			}

			public MountPoint AssignedMountPoint => AssignedAmmoModule.AssignedMountPoint;

			private void EnsureWarningEvents()
			{
				if (overloadWarningStarted != null)
					return;

				overloadWarningStarted = new UnityEvent();
				overloadWarningStopped = new UnityEvent();
				if (barrel._spinUpFeeder != null && barrel._spinUpFeeder.OnOverloadWarning != null)
				{
					barrel._spinUpFeeder.OnOverloadWarning.AddListener(warning =>
					{
						if (warning)
							overloadWarningStarted.Invoke();
						else
							overloadWarningStopped.Invoke();
					});
				}
			}
		}

		private AssignedModuleView assignedModule;

		public AssignedModuleView AssignedModule => assignedModule ??= new AssignedModuleView(this);
	}
}
