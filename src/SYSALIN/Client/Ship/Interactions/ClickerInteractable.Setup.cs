using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
	public partial class ClickerInteractable
	{
		/// <summary>
		/// The object the clicker acts for: the one given to Init, else its root or parent as asked,
		/// else its own object.
		/// </summary>
		public GameObject Target;

		/// <summary>
		/// The look the clicker falls back to (highlight and outline style set by its owner).
		/// </summary>
		public object DefaultStyle;

		/// <summary>
		/// Raised when the clicker is pressed (the same moment as ClickStarted).
		/// </summary>
		public event System.Action OnClicked
		{
			add => ClickStarted += value;
			remove => ClickStarted -= value;
		}

		/// <summary>
		/// Sets the clicker's target and makes it clickable as configured.
		/// </summary>
		public void Init(GameObject target, bool useParentTarget, bool useRootTarget)
		{
			if (target != null)
			{
				Target = target;
			}
			else if (useRootTarget)
			{
				Target = transform.root.gameObject;
			}
			else if (useParentTarget && transform.parent != null)
			{
				Target = transform.parent.gameObject;
			}
			else
			{
				Target = gameObject;
			}

			isClickable = startsClickable;
			Initialized = true;
		}
	}
}
