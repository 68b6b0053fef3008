using System;
using System.Collections.Generic;

namespace SYSALIN.Profile
{
	/// <summary>
	/// A ship loadout as saved before 0.4.0: the ship's index in the ship list and the ids of its
	/// hardpoints; SetLoadout writes the ids of a rebuilt loadout back in.
	/// </summary>
	[Serializable]
	public class LoadoutSaveV01
	{
		public int shipIndex;
		public List<LoadoutItemSaveData> hardpointGuids = new List<LoadoutItemSaveData>();

		public void SetLoadout(LoadoutItemController controller)
		{
			hardpointGuids = new List<LoadoutItemSaveData>();

			for (int i = 0; i < controller.guids.Length; i++)
			{
				hardpointGuids.Add(new LoadoutItemSaveData { backupGuid = controller.guids[i], currentGuid = controller.guids[i] });
			}
		}
	}
}
