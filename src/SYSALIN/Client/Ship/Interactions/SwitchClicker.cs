using Code.Utilities.Attributes;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Interactions
{
	/// <summary>
	/// Two-state switch built on the clicker, with separate events and hints for switching on and
	/// off.
	/// </summary>
	public partial class SwitchClicker : ClickerInteractable
	{
		[SerializeField] public UnityEvent OnSwitchedOff = new();
		[SerializeField] public UnityEvent OnSwitchedOn = new();

		[SerializeField] public global::Client.Player.Interactions.InteractionInfo switchOnInteractionInfo;
		[SerializeField] public global::Client.Player.Interactions.InteractionInfo switchOffInteractionInfo;

		/// <summary>
		/// Tracks whether the first event invoke has already happened.
		/// </summary>
		public bool _hasDoneFirstInvoke = false;

		public ChangeResponsiveBool stateIndicator;

		/// <summary>
		/// Points at the bool this switch controls, chosen as a member reference in the inspector.
		/// </summary>
		public MemberReference<ChangeResponsiveBool> ControlledValue;
		public MemberReference<ChangeResponsiveBool> ChangeBlocker;
		/// <summary>
		/// Chooses whether ChangeBlocker blocks switching when it is true or when it is false.
		/// </summary>
		[BoolToggleButtons("Block when True", "Block when False")]
		public bool InverseBlocking = false;

		public bool fis;

		public bool OnState => ControlledValue?.RetrieveAttribute()?.Value ?? stateIndicator?.Value ?? false;

		/// <summary>
		/// A click flips the switch.
		/// </summary>
		public override void HandleClickStart()
		{
			HandleFlipState();
		}

		public virtual void HandleFlipState()
		{
			UpdateState(!OnState);
		}

		/// <summary>
		/// Asks the controlled value (or, with none bound, the switch's own state indicator) to take
		/// the new state, unless the blocker forbids it, and raises the matching event.
		/// </summary>
		public void UpdateState(bool newState)
		{
			var blocker = ChangeBlocker?.RetrieveAttribute();
			if (blocker != null && blocker.Value != InverseBlocking)
				return;
			(ControlledValue?.RetrieveAttribute() ?? stateIndicator)?.RequestChange(newState);
			if (newState)
				OnSwitchedOn?.Invoke();
			else
				OnSwitchedOff?.Invoke();
			onSwitched?.Invoke(newState);
			powerUpdated?.Invoke(newState);
			_hasDoneFirstInvoke = true;
		}
	}
}
