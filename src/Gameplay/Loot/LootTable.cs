using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SYSALIN.Game.Scenarios;
using JetBrains.Annotations;
using ResourceAssets;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = System.Random;

namespace Gameplay.Loot
{
	[CreateAssetMenu(fileName = "LootTable", menuName = "CG/Data Tables/LootTable")]
	public partial class LootTable : SerializedScriptableObject
	{
		[SerializeField]
		public bool useSectorDropAmountLimiters;
		
		/// <summary>
		/// Per-rarity drop spread; rarities missing here fall back to a 7 to 20 range in
		/// GetMaxIndexForRarity.
		/// </summary>
		public Dictionary<LootRarities, MaxDropConfig> MaxDropsPerSectorPerRarity;

		
		public List<LootTableEntry> Loot;

		
		public string DropChancesText()
		{
			StringBuilder debugOut = new StringBuilder();
			
			foreach(var lootTableEntry in Loot)
			{
				debugOut.AppendLine($"Item: {lootTableEntry.ItemRef}, amount: {lootTableEntry.Amount}, Rarity: {lootTableEntry.LootRarity}");
				if((lootTableEntry.PossibleSpawnLocationTypes & LootSpawnLocationType.Asteroid) != LootSpawnLocationType.None)
				{
					// Uses seed 0, so the printed odds are one deterministic sample rather than an
					// average.
					debugOut.AppendLine($"	any asteroid chance:  1 {lootTableEntry.LootRarity.ToString()} out of {GetMaxIndexForRarity(lootTableEntry.LootRarity, 0)+1} drops");
				}
				
				if((lootTableEntry.PossibleSpawnLocationTypes & LootSpawnLocationType.Container) != LootSpawnLocationType.None)
				{
					debugOut.AppendLine($"	container chance:  1 {lootTableEntry.LootRarity.ToString()} out of {GetMaxIndexForRarity(lootTableEntry.LootRarity, 0)+1} drops");
				}
				
				if((lootTableEntry.PossibleSpawnLocationTypes & LootSpawnLocationType.NpcDrop) != LootSpawnLocationType.None)
				{
					debugOut.AppendLine($"	npc drop chance:  1 {lootTableEntry.LootRarity.ToString()} out of {GetMaxIndexForRarity(lootTableEntry.LootRarity, 0)+1} drops");
				}
			}
			
			return debugOut.ToString();
		}

		/// <summary>
		/// Retrieves a single reward, like if an NPC died, or a loot asteroid respawned
		/// </summary>
		public CraftableItemRef AttemptRetrieveLoot(LootRarities lootRarity, out LootTableEntry retrievedTableEntry, bool errorIfFailed = false)
		{
			// Only entries of exactly this rarity are candidates; with none, the out entry stays
			// null and null is returned.
			var allLootOfRarity = Loot.Where(l => l.LootRarity == lootRarity).ToList();
			retrievedTableEntry = null;
			
			if(allLootOfRarity.Count == 0)
			{
				return null;
			}

			// The index ceiling is drawn from a seed between 9 and 18, so one of only ten fixed
			// results per rarity is possible.
			var maxIndex = GetMaxIndexForRarity(lootRarity, UnityEngine.Random.Range(9, 19));

			var lootIndexAttempts = 0;
			// At most 12 draws; each draw past the list or onto a limited entry counts as a miss.
			// With 3 entries and maxIndex 11, three of twelve values hit.
			while(lootIndexAttempts++ < 12)
			{
				
				var randomLootDrop = UnityEngine.Random.Range(0, maxIndex+1);
				
				UnityEngine.Debug.Log($"{nameof(AttemptRetrieveLoot)}, {randomLootDrop} more than {allLootOfRarity.Count} ? {randomLootDrop >= allLootOfRarity.Count}" );
				if(randomLootDrop >= allLootOfRarity.Count)
				{
					continue;
				}
				
				UnityEngine.Debug.Log($"{nameof(AttemptRetrieveLoot)}, Rarity: {lootRarity}, maxIndex: {maxIndex}, randomLootDrop: {randomLootDrop}");
				var attemptedRetrievedItem = allLootOfRarity[randomLootDrop];
	
				if(attemptedRetrievedItem.HasLimiterActive())
				{
					 continue;
				} 
	
				retrievedTableEntry = attemptedRetrievedItem;
			
				return attemptedRetrievedItem.ItemRef;
				
			}

			return null;
		}
	
		/// <summary>
		/// Sets the list to a new random order, still allowing duplicates, starting from the beginning of the list
		/// </summary>
		/// <param name="uniqueId">For deterministic Shuffle per objects, feed it a unique id</param>
		public void ShuffleTable(int uniqueId)
		{
			var rand = new Random(uniqueId);
			// Same uniqueId gives the same order, so every table shuffled with one seed lines up
			// deterministically.
			Loot = Loot.OrderBy(_ => rand.Next()).ToList();
			TransformLootIntoSingleAmount();
		}
		
		/// <summary>
		/// transforms each entry of loot with more than 1 amount into separate loot entries of the exact same type
		/// </summary>
		public void TransformLootIntoSingleAmount()
		{
			// Length is captured before the loop, so copies appended at the end are not split
			// again.
			var length = this.Loot.Count;
			for(int i = 0; i < length; i++)
			{
				var lootTableEntry = this.Loot[i];
				// The post-decrement leaves Amount one lower than the copies made; Amount 3 adds
				// two copies, and the entry is then forced back to 1.
				while(lootTableEntry.Amount-- > 1)
				{
					// add an equal loot copy of this entryt type, but with amount = 1
					var copy = new LootTableEntry()
					{
						ItemRef = lootTableEntry.ItemRef,
						Amount = 1,
						LootRarity = lootTableEntry.LootRarity,
						LootSpawnLimiters = lootTableEntry.LootSpawnLimiters, 
						PossibleSpawnLocationTypes = lootTableEntry.PossibleSpawnLocationTypes
					};
					
					this.Loot.Add(copy);
				}

				// set to 1 because we reduced it by 1 above already
				Loot[i].Amount = 1;
			}
		}
		/// <summary>
		/// Applies the limiters on the loot table entries to trim down the amount allowed for spawning
		/// </summary>
		public void ApplyLimiters()
		{
			foreach(var lootEntry in Loot)
			{
				foreach(var limiter in lootEntry.LootSpawnLimiters)
				{
					// Limiters chain, each taking the previous amount; skipLoot stops the
					// remaining limiters for that entry only.
					lootEntry.Amount = limiter.ApplyLimiter(lootEntry.Amount, out var skipLoot);
					if(skipLoot)
					{
						break;
					}
				}
			}

			// Splitting again afterwards ensures every entry ends with Amount 1, including ones
			// reduced to zero or below.
			TransformLootIntoSingleAmount();
		}
		
		public List<CraftableItemRef> GetLootOfRarity(LootRarities lootRarity)
		{
			var returnList = new List<CraftableItemRef>();
			foreach(var lootTableEntry in Loot.Where(l => l.LootRarity == lootRarity))
			{
				returnList.Add(lootTableEntry.ItemRef);
			}

			return returnList;
		}

		public int GetMaxIndexForRarity(LootRarities lootRarity, int seed)
		{
			var rand = new Random(seed);
			// 0 = every retrieval attempt gets a valid item
			// 1 = loot retrieval attempt has half a chance of retrieving an item
			// for example
			// 3 = after a little more than 3 rewards, should get the first valid item
			int maxIndex;
			
			MaxDropConfig maxDropConfig;
			// MinMaxDrop is the inclusive lower bound and MaxDrop the inclusive upper bound, hence
			// the +1 for Random.Next.
			if(MaxDropsPerSectorPerRarity.TryGetValue(lootRarity, out maxDropConfig))
			{
				var maxDrop = maxDropConfig.MaxDrop;
				
				maxIndex = rand.Next(maxDropConfig.MinMaxDrop, maxDrop + 1);
			}
			else
			{
				maxIndex = rand.Next(7, 21);
			}

			return maxIndex;
		}
	}
	
}
