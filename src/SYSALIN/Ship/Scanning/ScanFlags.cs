using System;

namespace SYSALIN.Ship.Scanning
{
	[Flags]
	public enum ScanFlags : byte
	{
		/// <summary>
		/// Flags with Invisible as 0, so Invisible can only be tested as no bits set, not with
		/// HasFlag.
		/// </summary>
		Invisible = 0,

		/// <summary>
		/// No flags set; the same value as Invisible.
		/// </summary>
		None = Invisible,

		/// <summary>
		/// Powers of two so states combine, e.g. Visible | Scanned gives 5.
		/// </summary>
		Visible = 1,
		IsBeingScanned = 2,
		Scanned = 4,
		Enemy = 8,
		Ally = 16,
		/// <summary>
		/// The scan also tells the target's level and its position.
		/// </summary>
		Level = 32,
		Position = 64
		

	}
}
