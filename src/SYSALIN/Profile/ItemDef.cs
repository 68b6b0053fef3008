namespace SYSALIN.Profile
{
	/// <summary>
	/// An item a profile can own and equip; Cost is what it takes from a loadout's limit.
	/// </summary>
	public interface ItemDef
	{
		int Cost { get; }
	}
}
