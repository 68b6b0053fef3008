using SYSALIN.Ship.Shield;
using UnityEngine;

namespace SYSALIN.Ship.Shield
{
	/// <summary>
	/// Byte-backed; the order goes clockwise from Front, and the values are the underlying bytes.
	/// </summary>
	public enum ShieldDirection : byte
	{
		Front,
		Right,
		Rear,
		Left,
	}
}
