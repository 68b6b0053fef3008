using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Interactions
{
	public partial class ClickerInteractable
	{
		/// <summary>
		/// Whether the clicker may be highlighted and picked by the player's look.
		/// </summary>
		public bool IsSelectable = true;

		/// <summary>
		/// Whether the clicker can be clicked now; setting it makes it clickable or not.
		/// </summary>
		public bool CanBeInteractedWith
		{
			get => isClickable;
			set => SetClickable(value);
		}

		/// <summary>
		/// Raised when the clicker turns on (pressed) and off (released).
		/// </summary>
		public virtual UnityEvent OnClickerActivated => buttonPressed;

		public virtual UnityEvent OnClickerDeactivated => buttonReleased;

		/// <summary>
		/// Raised when the clicker is pressed.
		/// </summary>
		public UnityEvent onInteracted => buttonPressed;

		/// <summary>
		/// Makes the clicker clickable or not and tells the inspector listeners.
		/// </summary>
		public virtual void SetClickable(bool clickable)
		{
			isClickable = clickable;
			canBeClicked?.Invoke(clickable);
		}

		public void EnableClicker() => SetClickable(true);

		/// <summary>
		/// Sets the clicker up for its own object, once, with the handler to call on each press.
		/// </summary>
		public void Initialize(System.Action onClicked)
		{
			CheckDynamicInitialization();
			if (onClicked != null)
			{
				OnClicked += onClicked;
			}
		}

		/// <summary>
		/// Sets the clicker up for its own object the first time it is needed.
		/// </summary>
		public virtual void CheckDynamicInitialization()
		{
			if (!Initialized)
			{
				Init(null, false, false);
			}
		}
	}
}
