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
		/// <summary>
		/// The same sides by their ship names.
		/// </summary>
		Forward = Front,
		Bow = Front,
		SB = Right,
		Backward = Rear,
		Stern = Rear,
		Port = Left,
		/// <summary>
		/// Every side at once, and the two ways the shield turns.
		/// </summary>
		All = 4,
		Clockwise = 5,
		CounterClockwise = 6,
	}
}
