using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The heatsink's overheating and cooling as events for its effects; they follow the
	/// OnOverheatCooling and OnCooledDown actions.
	/// </summary>
	public partial class HeatsinkMagazine
	{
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
