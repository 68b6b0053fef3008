/*
 * Adds a cover to SwitchClicker: an event for the cover opening, a cover prompt and an open flag.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Client.Ship.Interactions
{
	public class CoveredSwitchClicker : SwitchClicker
	{
		[SerializeField] public UnityEvent coverOpened = new();

		[Header("Custom interaction info for switch cover")]
		[SerializeField] public global::Client.Player.Interactions.InteractionInfo openCoverInteractionInfo;

		public bool _isCoverOpen;
	}
}
