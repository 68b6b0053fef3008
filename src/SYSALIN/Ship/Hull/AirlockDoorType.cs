using UnityEngine;

namespace SYSALIN.Ship.Hull
{
	public enum AirlockDoorType
	{
		/// <summary>
		/// Inner and outer doors of an airlock.
		/// </summary>
		Inner,
		Outer
	}
}
