using System;
using SYSALIN.Client.Ship.Hull;
using SYSALIN.Ship.Modules;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Interactions
{
	public partial class SwitchClicker
	{
		/// <summary>
		/// Matches the switch with the light sources it powers (PoweredLightSource.powerID).
		/// </summary>
		[SerializeField] public int id;

		/// <summary>
		/// Makes the module's power follow the switch; the returned action undoes it. A switch that
		/// controls no value of its own controls the module's power, so it reads on while that is on.
		/// </summary>
		public Action AddPowerOnlyDevice(CellModule module)
		{
			if (module != null && module.PowerDrain != null && ControlledValue?.isAssigned != true)
			{
				ControlledValue = new MemberReference<ChangeResponsiveBool> { Component = module.PowerDrain, Member = nameof(module.PowerDrain.IsOn) };
			}
			return AddPowerListener(isOn =>
			{
				if (module != null)
				{
					module.PowerStatusChange(isOn);
				}
			});
		}

		/// <summary>
		/// Makes the light source's power follow the switch; the returned action undoes it.
		/// </summary>
		public Action AddPowerOnlyDevice(PoweredLightSource lightSource)
		{
			return AddPowerListener(isOn =>
			{
				if (lightSource != null)
				{
					lightSource.OnPowerDrainStateChange(isOn);
				}
			});
		}

		private Action AddPowerListener(Action<bool> onPowerChanged)
		{
			UnityAction on = () => onPowerChanged(true);
			UnityAction off = () => onPowerChanged(false);
			OnSwitchedOn.AddListener(on);
			OnSwitchedOff.AddListener(off);
			return () =>
			{
				OnSwitchedOn.RemoveListener(on);
				OnSwitchedOff.RemoveListener(off);
			};
		}
	}
}
