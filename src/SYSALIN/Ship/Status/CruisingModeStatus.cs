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
		DisengagedPowerOff = 1 << 4
	}
}
