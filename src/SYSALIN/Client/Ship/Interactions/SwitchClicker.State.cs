using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Interactions
{
	public partial class SwitchClicker
	{
		/// <summary>
		/// A switch is activated when switched on and deactivated when switched off.
		/// </summary>
		public override UnityEvent OnClickerActivated => OnSwitchedOn;

		public override UnityEvent OnClickerDeactivated => OnSwitchedOff;

		/// <summary>
		/// The switch's state; setting it asks for that state (unless blocked).
		/// </summary>
		public bool IsOn
		{
			get => OnState;
			set
			{
				if (value != OnState)
				{
					UpdateState(value);
				}
			}
		}
	}
}
