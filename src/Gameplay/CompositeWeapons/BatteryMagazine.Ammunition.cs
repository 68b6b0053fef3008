using System;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The battery magazine's ammunition kind, how full its batteries are, and its notices under
	/// the names the HUD and mod rules use.
	/// </summary>
	public partial class BatteryMagazine
	{
		public AmmunitionType ammunitionType = AmmunitionType.Type1;

		public event Action OnMagazineChanged
		{
			add => OnMagazineUpdate += value;
			remove => OnMagazineUpdate -= value;
		}

		public event Action onTriggerChargedFire
		{
			add => OnTriggerChargedFire += value;
			remove => OnTriggerChargedFire -= value;
		}

		/// <summary>
		/// The charge left in the socketed batteries as a percentage of what they hold when full;
		/// 0 without batteries.
		/// </summary>
		public float PercentCharged
		{
			get
			{
				if (socketProvider == null)
					return 0f;

				float charge = 0f;
				float capacity = 0f;
				foreach (GameObject carryable in socketProvider.socketedCarryables)
				{
					var container = carryable != null ? carryable.GetComponent<ResourceContainer>() : null;
					if (container == null)
						continue;

					charge += container.Amount;
					capacity += container.MaxAmount.Value;
				}

				return capacity > 0f ? Mathf.Clamp(charge / capacity * 100f, 0f, 100f) : 0f;
			}
		}
	}
}
