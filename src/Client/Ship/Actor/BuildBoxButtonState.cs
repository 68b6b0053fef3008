using UnityEngine;
using SYSALIN.Ship.Hull;
using Drawing;

namespace Client.Ship.Actor
{
	public enum BuildBoxButtonState
	{
		/// <summary>
		/// Visibility and enabled state are folded into a single enum.
		/// </summary>
		VisibleAndEnabled,
		VisibleAndDisabled,
		Hidden
	}
}
