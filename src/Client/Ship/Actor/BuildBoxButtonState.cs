/*
 * The states a build box button can show, from visible to completed.
 */
using UnityEngine;
using SYSALIN.Ship.Hull;

namespace Client.Ship.Actor
{
	public enum BuildBoxButtonState
	{
		VisibleAndEnabled,
		VisibleAndDisabled,
		Hidden,
		Highlighted,
		Completed
	}
}
