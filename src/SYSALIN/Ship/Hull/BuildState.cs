namespace SYSALIN.Ship.Hull
{
	public enum BuildState : byte
	{
		/// <summary>
		/// Byte-backed with explicit values, which stay stable when sent or stored.
		/// </summary>
		Idle = 0,
		Warning = 1,
		Building = 2,
		BuildingUpgrade = 3,
		CompletingUpgrade = 4,

		/// <summary>
		/// A socket's own build state: nothing built yet, being upgraded (the same value as
		/// BuildingUpgrade), or built.
		/// </summary>
		Unbuilt = 5,
		Upgrading = BuildingUpgrade,
		Built = 6
	}
}
