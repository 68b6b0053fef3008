/*
 * One loot table row: an item, its amount, its rarity, the spawn location types it allows and
 * scenario criteria that can block it.
 */
using System;
using SYSALIN.Game.Scenarios;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using System.Reflection;

namespace Gameplay.Loot
{
	[Serializable]
	public class LootTableEntry
	{
		[CraftableItemPicker]
		public CraftableItemRef ItemRef;
		public int Amount;
		
		[EnumFlagsSingleSelect(typeof(LootRarities))]
		public LootRarities LootRarity;
		public LootSpawnLocationType PossibleSpawnLocationTypes;

		[SerializeReference]
		public ScenarioCriteria[] LootSpawnLimiters;
		
		[Obfuscation(Exclude = true)]
		public bool HasLimiterActive()
		{
			// Returns true as soon as any limiter reports active; an empty array means the entry
			// is never blocked.
			foreach(var limiter in LootSpawnLimiters)
			{
				if(limiter.HasLimiterActive())
				{
					return true;
				}
			}

			return false;
		}
	}
}
