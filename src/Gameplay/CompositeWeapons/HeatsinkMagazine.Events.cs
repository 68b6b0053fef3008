using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The heatsink's overheating and cooling as events for its effects and HUD, which follow the
	/// OnOverheatCooling, OnCooledDown and OnOverheatWarning actions, and its heat as the HUD
	/// reads it.
	/// </summary>
	public partial class HeatsinkMagazine
	{
		private readonly Dictionary<Action, Action<bool>> warningHandlers = new Dictionary<Action, Action<bool>>();

		/// <summary>
		/// Raised when the heat rises from a shot, and when a discharge starts.
		/// </summary>
		public event Action OnHeat;
		public event Action OnDischargeStarted;

		public event Action onCoolingEnded
		{
			add => OnCooledDown += value;
			remove => OnCooledDown -= value;
		}

		public event Action onCoolingActiveBegin
		{
			add => OnOverheatCooling += value;
			remove => OnOverheatCooling -= value;
		}

		/// <summary>
		/// Raised when the overheat warning turns on or off.
		/// </summary>
		public event Action OnCritFireOverride
		{
			add
			{
				if (value == null || warningHandlers.ContainsKey(value))
					return;
				Action<bool> handler = _ => value();
				warningHandlers[value] = handler;
				OnOverheatWarning += handler;
			}
			remove
			{
				if (value != null && warningHandlers.TryGetValue(value, out var handler))
				{
					OnOverheatWarning -= handler;
					warningHandlers.Remove(value);
				}
			}
		}

		public float chargeHeat => _currentHeat;

		public float coolingThreshold => MaxHeat;

		public float chargeHeatNormal => MaxHeat > 0f ? Mathf.Clamp01(_currentHeat / MaxHeat) : 0f;

		/// <summary>
		/// Set while past the safe heat, when firing overrides the warning.
		/// </summary>
		public bool critFireOverride => _isOverheatWarning;

		/// <summary>
		/// Set while the heatsink cools down from overheating.
		/// </summary>
		public bool coolingTick => _isOverheatCooling;

		/// <summary>
		/// The shots' worth of heat held, and how many shots' worth the heatsink holds.
		/// </summary>
		public int charge => HeatGeneratedOnFire != null && HeatGeneratedOnFire.Value > 0f ? Mathf.CeilToInt(_currentHeat / HeatGeneratedOnFire.Value) : 0;

		public int capacity => HeatGeneratedOnFire != null && HeatGeneratedOnFire.Value > 0f ? Mathf.CeilToInt(MaxHeat / HeatGeneratedOnFire.Value) : 0;

		public void RaiseHeat() => OnHeat?.Invoke();

		public void RaiseDischargeStarted() => OnDischargeStarted?.Invoke();

		private UnityEvent onBecameOverheated;
		private UnityEvent onBecameCooledDown;

		public UnityEvent OnBecameOverheated
		{
			get
			{
				if (onBecameOverheated == null)
				{
					onBecameOverheated = new UnityEvent();
					OnOverheatCooling += onBecameOverheated.Invoke;
				}
				return onBecameOverheated;
			}
		}

		public UnityEvent OnBecameCooledDown
		{
			get
			{
				if (onBecameCooledDown == null)
				{
					onBecameCooledDown = new UnityEvent();
					OnCooledDown += onBecameCooledDown.Invoke;
				}
				return onBecameCooledDown;
			}
		}
	}
}
