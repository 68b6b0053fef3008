using System;
using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
	public partial class ClickerInteractable
	{
		/// <summary>
		/// Raised with the pointer's movement while the clicker is held, for interactables worked by
		/// dragging.
		/// </summary>
		public event Action<Vector2> onInteract;

		/// <summary>
		/// Raised when the clicker is pressed; the same listeners as <see cref="ClickStarted"/>.
		/// </summary>
		public event Action onStartInteract
		{
			add => ClickStarted += value;
			remove => ClickStarted -= value;
		}

		/// <summary>
		/// Passes the pointer's movement on to the drag listeners while someone holds the clicker.
		/// </summary>
		public void Interact(Vector2 delta)
		{
			if (interactPlayer == null)
			{
				return;
			}
			onInteract?.Invoke(delta);
		}
	}
}
