using UnityEngine;

namespace SYSALIN.Ship.Status
{
	/// <summary>
	/// Flags with one bit per reason, e.g. Engaged | DisengagedCollision gives 5.
	/// </summary>
	[System.Flags]
	public enum CruisingModeStatus
	{
		None = 0,
		Engaged = 1 << 0,
		DisengagedNormally = 1 << 1,
		DisengagedCollision = 1 << 2,
		DisengagedPlayersFar = 1 << 3,
		DisengagedPowerOff = 1 << 4,

		/// <summary>
		/// Cruise (the same as Engaged) and its modes: holding a locked-on target or matching its
		/// speed; INACTIVE is the same as None; Uninteruppted marks a cruise nothing broke off.
		/// </summary>
		Cruise = Engaged,
		INACTIVE = None,
		Uninteruppted = 1 << 5,
		LockedOn = 1 << 6,
		MatchSpeed = 1 << 7
	}
}
