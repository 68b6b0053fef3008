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
		/// Raised with the new state whenever the switch is flipped.
		/// </summary>
		[UnityEngine.SerializeField] public SYSALIN.Client.Utils.BoolEvent onSwitched = new();

		/// <summary>
		/// Raised with the new state whenever the switch is flipped, for the module mediators whose power it switches.
		/// </summary>
		public event System.Action<bool> powerUpdated;

		/// <summary>
		/// The buttons of a switch that has them: the one that adds mod checks, the switch's own
		/// button and the object holding it.
		/// </summary>
		public ModCheckButton addButton;

		public ModCheckButton switchButton;

		public UnityEngine.GameObject switchButtonParent;

		private System.Action _onInteractCallback;

		/// <summary>
		/// The one extra handler run on each click; setting it replaces the previous one.
		/// </summary>
		public System.Action OnInteractCallback
		{
			get => _onInteractCallback;
			set
			{
				if (_onInteractCallback != null)
				{
					ClickStarted -= _onInteractCallback;
				}
				_onInteractCallback = value;
				if (value != null)
				{
					ClickStarted += value;
				}
			}
		}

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
