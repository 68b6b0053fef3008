/*
 * One loot roll: a rarity, a roll count and a percent chance.
 */
using System;
using UnityEngine;
using System.Reflection;
using Random = UnityEngine.Random;

namespace Gameplay.Loot
{
	[Serializable]
	public partial class LootRollConfig
	{
		[Tooltip("Number of times that a roll of chance ChanceToRollLoot will be attempted to spawn an item")]
		public int RollCount;
		
		[EnumFlagsSingleSelect(typeof(LootRarities))]
		public LootRarities Rarity;
		
		[Range(0.0f, 100f)]
		public float ChanceToRollLoot = 100;


		[Obfuscation(Exclude = true)]
		public bool AttemptRoll()
		{
			{
				// A chance of 100 or more always passes. Otherwise an int from 0 to 99 is drawn,
				// so a chance of 25 passes on 0 to 24, one time in four, and a chance of 0 never
				// passes.
				if(ChanceToRollLoot >= 100 || Random.Range(0, 100) < ChanceToRollLoot)
				{
					return true;
				}
			}
			
			return false;
		}
	}
}
