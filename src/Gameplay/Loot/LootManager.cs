/*
 * Keeps per-sector loot state for NPC death drops as a scene singleton and turns a dead NPC's roll
 * configs into concrete items. On the master client, Start prepares the session and fills
 * CurrentSectorLootLists from the sector's death loot table, taking a random 7 to 20 items per
 * rarity. In demo mode the object destroys itself instead. AttemptSpawnLootOnDeath rolls the
 * sector's roll configs, uncommon ones first, and draws items through the per-rarity LootIndex
 * entries that ResetIndicesDictionary builds. That dictionary must therefore hold every rolled
 * rarity before a death is processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Scenarios;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using JetBrains.Annotations;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using System.Reflection;
using Random = UnityEngine.Random;

namespace Gameplay.Loot
{
	public partial class LootManager : MonoBehaviourPun, IPunObservable
	{
		public Dictionary<LootRarities, List<CraftableItemRef>> CurrentSectorLootLists = new();
		public 			Dictionary<LootRarities, LootIndex> CurrentSectorLootRetrievalIndices = new();
		private static LootManager instance;

		public static LootManager Instance
		{
			[Obfuscation(Exclude = true)]
			get => instance ? instance : instance = FindAnyObjectByType<LootManager>();
			[Obfuscation(Exclude = true)]
			set => instance = value;
		}
		
		[Obfuscation(Exclude = true)]
		public void Awake()
		{
			Instance = this;
		}

		[Obfuscation(Exclude = true)]
		public void Start()
		{
			// sometimes the demo is launching with the loot manager, since it should only exist in the sandbox;
			// in this case stop the code from executing and destroy it immediately
			if(GameRestarter.Instance != null && GameRestarter.Instance.IsInDemoMode())
			{
				Destroy(gameObject);
				return;
			}

			if(SYSALIN.Network.CachedNetworking.IsMasterClient)
			{
				GameSession.Instance.SetupLootManager();
				SetupLootTableForSector();
			}
		}

		[Obfuscation(Exclude = true)]
		public void OnDestroy()
		{
		GameSessionSector sector;
			if(GameSession.Instance != null && (sector = GameSession.Instance.ActiveSector) != null)
			{
				sector.SectorOrbitObjectAdded -= SectorOrbitObjectAdded;
			}
			
			if(Instance == this)
			{
				// The static reference is cleared only when it still points here, so a newer
				// manager set in its own Awake is not wiped.
				Instance = null;
			}
		}

		[Obfuscation(Exclude = true)]
		public void ResetIndicesDictionary(LootTable currentSectorDeathLootTable, int seed)
		{
			// The dictionary is rebuilt from scratch. Each rarity listed in
			// MaxDropsPerSectorPerRarity gets a LootIndex whose MaxIndex comes from a seeded
			// System.Random, so the same table and seed give the same limits.
			CurrentSectorLootRetrievalIndices.Clear();
			foreach(var rarity in currentSectorDeathLootTable.MaxDropsPerSectorPerRarity.Keys)
			{
				var index = currentSectorDeathLootTable.GetMaxIndexForRarity(rarity, seed);
				
				CurrentSectorLootRetrievalIndices.Add(rarity, new LootIndex()
				{
					MaxIndex = index
				});
			}
		}

		[Obfuscation(Exclude = true)]
		public void SectorOrbitObjectAdded(GameSessionSector sector, OrbitObject orbitObject)
		{
			if(orbitObject.Type == OrbitObjectType.NPC)
			{
				var npcBehavior = orbitObject.Controller.NpcBehavior;
				
				// Only NPCs that have not dropped loot yet and are set to spawn it preemptively
				// are handled, and only while IsAnyPlayerCloser returns false for their position.
				if(!npcBehavior.HasSpawnedLoot && npcBehavior.AreLootPreemptivelySpawned
				                               && !IsAnyPlayerCloser(orbitObject.transform.position))
				{
					orbitObject.SpawnLoot();
				}
			}
		}

		[Obfuscation(Exclude = true)]
		public void SetupLootTableForSector()
		{
			if(Instance != null)
			{
				var deathLootTable = GameSession.Instance.ActiveSector.CompiledSectorData.Settings.deathLootTable;

				SetupCurrentSectorLootLists(deathLootTable);
			}
		}

		[Obfuscation(Exclude = true)]
		public void SetupCurrentSectorLootLists(LootTable currentSectorDeathLootTable)
		{
			foreach(var mapsPerRarity in currentSectorDeathLootTable.MaxDropsPerSectorPerRarity)
			{
				var rarity = mapsPerRarity.Key;
				// Random.Range with ints excludes the upper bound, so each rarity takes its first
				// 7 to 20 items.
				var maxDrop = Random.Range(7, 21);
				var listInRarity = currentSectorDeathLootTable.GetLootOfRarity(rarity).Take(maxDrop).ToList();

				// Lists are appended to and never cleared here, so calling this again, as the
				// survivor wave setup does, adds to the existing lists; a rarity with no items
				// gets no key.
				foreach(var lootTableEntry in listInRarity)
				{
					if(!CurrentSectorLootLists.TryGetValue(rarity, out var rarityList))
					{
						CurrentSectorLootLists.Add(rarity, new List<CraftableItemRef>());
					}
					CurrentSectorLootLists[rarity].Add(lootTableEntry);
				}
			}
		}
		
		[Obfuscation(Exclude = true)]
		public void SetupLootTableForSurvivorWave(int waveIndex)
		{
			var sector = GameSession.Instance.currentSectorIndex;
			int ascensionLevel = PlayerDataManager.GetPlayerAccountable().Data.AscensionLevel;
			// Without survivor loot data for this wave, sector and ascension level, the current
			// lists stay as they are.
			if(!SurvivorSessionLootDataTable.Instance.TryGetSurvivorsLootTable(waveIndex, sector, ascensionLevel, out var data))
			{
				return;
			}
			LootTable lootTable = data.LootTable;
			
			SetupCurrentSectorLootLists(lootTable);
		}

		[Obfuscation(Exclude = true)]
		public List<CraftableItemRef> AttemptSpawnLootOnDeath(LootOnDeathDropper lootOnDeathDropper)
		{
			if(!GameSession.Instance.TryGetLootTableFromSector(out var currentSectorDeathLootTable))
			{
				debug.Log("Dropped nothing due to empty loot table");
				return new();
			}
			
			var allDropsFromNpc = new List<CraftableItemRef>();
			

			NotifyOfRemainingSectorLoot();
			var hasSpecialDrops = false;
			
			var activePlayers = RoomPlayersTracker.Instance.ActiveGamePlayers;
			var anyPlayerCanDropLoot = activePlayers.Values.Any(p => p.CanDropLootRewards);
			// Nothing drops when the dropper opts out of sector loot, when no active player can
			// receive loot rewards, or when the session's loot resource limit is reached.
			if(!lootOnDeathDropper.spawnsLootFromSectorTable 
				|| anyPlayerCanDropLoot == false 
				|| GameSession.Instance.IsLootResourcesLimitReached())
			{
				return allDropsFromNpc;
			}

			var lootRollEntries = lootOnDeathDropper.customLootTablesRolls;

			// if the config doesn't have it defined, then we use the sector directly
			if(lootOnDeathDropper.spawnsLootFromSectorTable)
			{
				// The early return above already requires spawnsLootFromSectorTable, so every path
				// reaching this line replaces the dropper's custom rolls with the sector's roll
				// config.
				GameSession.Instance.TryGetLootRollConfigFromSector(out lootRollEntries);
			}
			
			if(lootRollEntries == null)
			{
				return allDropsFromNpc;
			}

			bool hasSpawnedSpecialLootInWave = GameSession.Instance.HasSpawnedSpecialLootInWave;
			
			// Two passes: the uncommon rolls first, then every other rarity.
			foreach(var uncommonFirst in new[] { true, false })
			foreach(var lootRollConfig in lootRollEntries)
			{
				// Each pass skips the other pass's rolls before they roll or take a retrieval slot.
				if(uncommonFirst && lootRollConfig.Rarity != LootRarities.UNCOMMON || (!uncommonFirst && lootRollConfig.Rarity == LootRarities.UNCOMMON))
				{
					continue;
				}

				debug.Log($"Rolling for chances {lootRollConfig.ChanceToRollLoot}");
				if(lootRollConfig.AttemptRoll())
				{
					// A rarity missing from the dictionary throws.
					var attempt = LootManager.Instance.CurrentSectorLootRetrievalIndices[lootRollConfig.Rarity].Retrieve();

					// both the server fetches and the client fetches
					var isSpecialLoot = lootRollConfig.Rarity is LootRarities.REMARKABLE or LootRarities.LORE or LootRarities.EXOTIC;

					if(isSpecialLoot)
					{
						hasSpawnedSpecialLootInWave = true;
					}

					if(attempt.Item != null)
					{
						debug.Log($"Attempting spawn of {attempt.Item}, canSpawn: [{attempt.CanRetieve}]");
					}
				
					// depending on the loot roll setup, mandatory loot drops
					if(attempt.CanRetieve && (attempt.Item != null || isSpecialLoot))
					{
						if(attempt.Item != null)
						{
							// An item of any rarity other than Common sets hasSpecialDrops, and so
							// does any earlier retrieval in this rarity; the flag only feeds the
							// log line below.
							hasSpecialDrops = attempt.Item.LootRarity != LootRarities.Common;
						}
						// has a drop from commons+
						hasSpecialDrops |= CurrentSectorLootRetrievalIndices[lootRollConfig.Rarity].RetrievedItems >= 1;
							
						// Special loot can pass with a null Item, which is not added as a drop.
						if(attempt.Item != null)
						{
							allDropsFromNpc.Add(attempt.Item);
						}
					}
				}
			}

			// The flag is written back once, so a special rarity whose roll passed in this call
			// marks the wave even when its attempt yielded no item.
			GameSession.Instance.HasSpawnedSpecialLootInWave = hasSpawnedSpecialLootInWave;
			debug.Log($"Total item drop: {allDropsFromNpc.Count}, hasSpecialDrops: {hasSpecialDrops}");
			
			return allDropsFromNpc;
		}

		[Obfuscation(Exclude = true)]
		public void NotifyOfRemainingSectorLoot()
		{
			if(CurrentSectorLootRetrievalIndices.Values.Any(v => !v.ValidIndex))
			{
				var validIndices = new List<LootIndex>();
				foreach(var kvp in CurrentSectorLootRetrievalIndices)
				{
					var  index = kvp.Value;
					if(!index.ValidIndex)
					{
						continue;
					}
					
					validIndices.Add(index);
				}
			}
		}
		
		[Obfuscation(Exclude = true)]
		public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
		}
	}
}
