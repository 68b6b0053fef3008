using UnityEngine;

namespace SYSALIN.Ship.Hull
{
	public enum BuildSize
	{
		/// <summary>
		/// Explicit values keep the numbers stable, e.g. Medium is 1.
		/// </summary>
		Small = 0,
		Medium = 1,
		Large = 2,

		/// <summary>
		/// Nothing to build.
		/// </summary>
		None = -1
	}
}
