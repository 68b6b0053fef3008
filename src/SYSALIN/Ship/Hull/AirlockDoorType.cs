using UnityEngine;

namespace SYSALIN.Ship.Hull
{
	public enum AirlockDoorType
	{
		/// <summary>
		/// Inner and outer doors of an airlock.
		/// </summary>
		Inner,
		Outer,
		/// <summary>
		/// The same doors seen from the ship: interior is the inner door, exterior the outer.
		/// </summary>
		Interior = Inner,
		Exterior = Outer
	}
}
