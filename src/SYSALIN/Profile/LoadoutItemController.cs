using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
	/// <summary>
	/// A ship's loadout in the pre-0.4.0 layout: HardpointLength hardpoint slots followed by
	/// CosmeticItemLength cosmetic slots, each with its prefab and its id.
	/// </summary>
	public class LoadoutItemController
	{
		public const int HardpointLength = 7;
		public const int CosmeticItemLength = 7;

		public List<GameObject> items;
		public GUIDUnion[] guids;

		/// <summary>
		/// Empties every slot.
		/// </summary>
		public void Awake()
		{
			items = new List<GameObject>();
			guids = new GUIDUnion[HardpointLength + CosmeticItemLength];
		}

		/// <summary>
		/// Puts the prefab into the next free slot; once all are taken, the last slot is replaced.
		/// </summary>
		public void AddOrReplaceLoadout(GameObject item)
		{
			if (items.Count < HardpointLength + CosmeticItemLength)
			{
				items.Add(item);
			}
			else
			{
				items[items.Count - 1] = item;
			}
		}
	}
}
