using Knife.HDRPOutline.Core;
using System;
using Client.Player.Interactions;
using SYSALIN.Client.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Interactions
{
	/// <summary>
	/// Base clickable control, exposing press, release, highlight and clickability as inspector
	/// events and C# events.
	/// </summary>
	public partial class ClickerInteractable : SYSALIN.Client.Player.Interactions.AbstractInteractable
	{
		[SerializeField] public BoolEvent canBeClicked = new();
		[SerializeField] public BoolEvent clickerHighlighted = new();
		[SerializeField] public UnityEvent buttonPressed = new();
		[SerializeField] public UnityEvent buttonReleased = new();
		/// <summary>
		/// Defaults to an empty array so iterating it never meets null when nothing is assigned.
		/// </summary>
		[SerializeField] public OutlineObject[] outlineObjects = Array.Empty<OutlineObject>();
		/// <summary>
		/// Point that an object placed through this control rests at, e.g. the jetpack on its rack.
		/// </summary>
		[SerializeField] public Transform anchorPoint;

		/// <summary>
		/// Flags field, so several modes can be combined; zero means none.
		/// </summary>
		[SerializeField] [EnumFlags] public SYSALIN.Client.Player.Interactions.InteractionMode disabledModes = 0;
		/// <summary>
		/// Zero means no mode is required.
		/// </summary>
		[SerializeField] [EnumFlags] public SYSALIN.Client.Player.Interactions.InteractionMode requiredModes = 0;
		[SerializeField] public bool startsClickable = true;
		/// <summary>
		/// Hint shown in place of the normal one while the control cannot be clicked.
		/// </summary>
		[SerializeField] public InteractionInfo unclickableInteractionInfo;
		public bool isClickable;

		public event System.Action ClickStarted;

		public event System.Action ClickEnded;

		public bool Initialized;

		/// <summary>
		/// Press: runs the subclass's handling, then tells the inspector events and listeners.
		/// </summary>
		public virtual void StartClick()
		{
			HandleClickStart();
			buttonPressed?.Invoke();
			ClickStarted?.Invoke();
		}

		public virtual void EndClick()
		{
			HandleClickEnd();
			buttonReleased?.Invoke();
			ClickEnded?.Invoke();
		}

		public virtual void HandleClickStart()
		{
		}

		public virtual void HandleClickEnd()
		{
		}
	}
}
