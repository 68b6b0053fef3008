using System;

namespace SYSALIN.Profile
{
	/// <summary>
	/// One saved loadout slot: the id it was saved with and the id that now stands for it.
	/// </summary>
	[Serializable]
	public class LoadoutItemSaveData
	{
		public GUIDUnion backupGuid;
		public GUIDUnion currentGuid;
	}
}
