namespace SYSALIN.Profile
{
	/// <summary>
	/// The ids loadout version 0.1 gave hardpoint slots, made from the slot's function name.
	/// </summary>
	public static class HardpointFunctionTypeGuidDefOld
	{
		public static GUIDUnion GuidForString(string function)
		{
			return GUIDUnion.Parse(function);
		}
	}
}
