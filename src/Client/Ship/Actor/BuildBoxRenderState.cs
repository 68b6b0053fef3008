using UnityEngine;
using SYSALIN.Ship.Hull;
using Drawing;

namespace Client.Ship.Actor
{
	public enum BuildBoxRenderState
	{
		/// <summary>
		/// Chooses between static and animated rendering.
		/// </summary>
		UseStatic,
		UseAnimated
	}
}
