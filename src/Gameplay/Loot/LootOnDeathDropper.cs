/*
 * Drops loot when its orbit object is destroyed. Awake finds the OrbitObject if none is assigned
 * and hooks its OnDestroyed event. The handler first merges the faction settings of an attached
 * NPCBehavior into this component. Then, only on the object's owner and with loot enabled in debug
 * settings, it spawns a predefined item, sector loot from LootManager and loot from custom tables.
 * Each item is placed on a ring around the object or a custom transform, made lootable, made
 * observable by every active player and handed to the hangar, and after a full run the spawner's
 * record for the object is removed.
 */
using System.Reflection;
 using System.Collections.Generic;
 using SYSALIN.Object;
 using SYSALIN.Profile;
 using SYSALIN.Space;
 using SYSALIN.Network;
 using Photon.Pun;
 using UnityEngine;
 using ResourceAssets;
 
 namespace Gameplay.Loot
 {
     public class LootOnDeathDropper : MonoBehaviour, ISelfReferencingResourceAsset, IPunInstantiateMagicCallback
     {
         /// <summary>
         /// The dropper's loot trace.
         /// </summary>
         public LootDebug debug = new LootDebug(nameof(LootOnDeathDropper));

         [SerializeField]
         public OrbitObject orbitObject;
         [SerializeField]
         public GUIDUnion assetGuid;
         /// <summary>
         /// This is also forced on when the faction data asks for sector loot; LootManager reads it
         /// to decide whether to roll at all.
         /// </summary>
         [SerializeField]
         public bool spawnsLootFromSectorTable = true;
         [SerializeField]
         public bool spawnsLootFromCustomTables;

         public bool spawnPredefinedItems;
         
         public GUIDUnion predefinedItemsToSpawn;

         public int predefinedItemsSpawnAmount = 1;
         [SerializeField]
         public List<LootTable> customLootTables = new();
         [SerializeField]
         public List<LootRollConfig> customLootTablesRolls = new();
         
         [SerializeField]
         public Transform customSpawnTransform;
         [SerializeField]
         public float spawnRadius;
         [SerializeField]
         public float ejectAngle;
         [SerializeField]
         public Vector3 spawnVelocity;
         [SerializeField]
         public Vector3 spawnTorque;
         
         /// <inheritdoc />
         public GUIDUnion ContainerGuid
         {
             [Obfuscation(Exclude = true)]
             get => assetGuid;
             [Obfuscation(Exclude = true)]
             set => assetGuid = value;
         }
         
         /// <inheritdoc />
         [Obfuscation(Exclude = true)]
         public void OnPhotonInstantiate(PhotonMessageInfo info)
         {
             // On network instantiation the asset GUID is taken from this object's own resource
             // container.
             this.assetGuid = gameObject.ToResourceContainer().Guid;
         }
         
         [Obfuscation(Exclude = true)]
         public void Awake()
         {
             if (orbitObject == null)
             {
                 orbitObject = GetComponent<OrbitObject>();
             }
             if (orbitObject != null)
             {
                 // Without an OrbitObject nothing is subscribed, and this component never drops
                 // loot.
                 orbitObject.OnDestroyed += OrbitObjectDestroyed;
             }
         }

         [Obfuscation(Exclude = true)]
         public void OrbitObjectDestroyed(OrbitObject o)
         {
             var factionNpcBehavior = GetComponent<NPCBehavior>();
             
             // With no NPCBehavior every faction flag is false and every faction list is null, so
             // only the inspector settings apply.
             var faction_spawnsLootFromSectorTable = factionNpcBehavior != null && factionNpcBehavior.npcAgentData.Value.spawnsLootFromSectorTable;
             var faction_spawnsLootFromCustomTables = factionNpcBehavior != null && factionNpcBehavior.npcAgentData.Value.spawnsLootFromCustomTables;

             var faction_customLootTables = factionNpcBehavior != null ? factionNpcBehavior.npcAgentData.Value.lootTables : null;
             var faction_customLootTablesRolls = factionNpcBehavior != null ? factionNpcBehavior.npcAgentData.Value.lootTablesRolls : null;
             var faction_spawnPredefinedItems = factionNpcBehavior != null && factionNpcBehavior.npcAgentData.Value.spawnPredefinedItems;
             var faction_predefinedItemsToSpawn = factionNpcBehavior != null ? factionNpcBehavior.npcAgentData.Value.predefinedItemsToSpawn : null;
             var faction_predefinedItemsSpawnAmount = factionNpcBehavior != null ? factionNpcBehavior.npcAgentData.Value.predefinedItemsSpawnAmount : predefinedItemsSpawnAmount;
             
             // Flags combine with OR, so faction data can turn a source on but never off.
             spawnsLootFromSectorTable = spawnsLootFromSectorTable || faction_spawnsLootFromSectorTable;
             spawnsLootFromCustomTables = spawnsLootFromCustomTables || faction_spawnsLootFromCustomTables;
             spawnPredefinedItems = spawnPredefinedItems || faction_spawnPredefinedItems;

             // Rebuilt from faction data; without a faction item the inspector's item is kept.
             predefinedItemsToSpawn = new ContainerAssetRef<ContainerAsset>(GuidCache.Instance.GUIDSnapshotDatabase,
                 faction_predefinedItemsToSpawn ?? predefinedItemsToSpawn);
             // Without a faction the inspector's amount is kept.
             predefinedItemsSpawnAmount = faction_predefinedItemsSpawnAmount;
             // Faction tables and rolls are appended to the inspector lists, so both sets are
             // rolled; a null inspector list takes the faction list itself.
             if(faction_customLootTables?.Count > 0)
             {
                 if(customLootTables == null)
                 {
                     customLootTables = faction_customLootTables;
                 }
                 else
                 {
                     customLootTables.AddRange(faction_customLootTables);
                 }
             }

             if(faction_customLootTablesRolls?.Count > 0)
             {
                 if(customLootTablesRolls == null)
                 {
                     customLootTablesRolls = faction_customLootTablesRolls;
                 }
                 else
                 {
                     customLootTablesRolls.AddRange(faction_customLootTablesRolls);
                 }

                 // Logs every merged roll with its rarity, roll count and chance.
                 debug.Log($"Custom LootRolls List ({customLootTablesRolls.Count})");
                 var first = true;
                 foreach(var sl in customLootTablesRolls)
                 {
                     if(first)
                     {
                         debug.Log($"{sl.Rarity}: {sl.RollCount}, {sl.ChanceToRollLoot}");
                         first = true;
                     }
                     else
                     {
                         debug.Log($"{sl.Rarity}: {sl.RollCount}, {sl.ChanceToRollLoot}");
                     }
                 }
             }
             
             

             // The merge above has already changed this component's fields by the time these
             // checks return.
             if(!SYSALIN.Game.DebugSettings.Instance.enableLootSpawn)
             {
                 return;
             }
             
             // Only the client for which the orbit object IsMine goes on, and a disabled component
             // drops nothing.
             if(enabled == false || orbitObject == null || !orbitObject.IsMine)
             {
                 return;
             }
             
             // Predefined loot spawns before the table checks, so it still drops when neither
             // table source is enabled or no player has a Commons loot resource.
             if(spawnPredefinedItems)
             {
                 SpawnPredefinedLoot();
             }
             
             var lootToSpawn = new List<CraftableItemRef>();

             if(!spawnsLootFromSectorTable && !spawnsLootFromCustomTables)
             {
                 return;
             }
             
             // Table loot needs at least one player with a registered Commons loot resource;
             // otherwise the method returns before removing spawner data.
             var playerInRoom = RoomPlayersTracker.Instance.FindPlayerWithRegisteredLootResourceType(LootResourceType.Commons);
             if(playerInRoom == null)
             {
                 return;
             }
             
             /// <summary>
             /// This isn't pooled, so assuming Loot is instantiated
             /// only by the host and replicated at day-zero to new instances,
             /// we should only spawn it on the host to avoid syncing issues
             /// since the spawner has no idea what is the loot in sector
             /// </summary>
             if(LootManager.Instance != null && spawnsLootFromSectorTable)
             {
                    
                 var playerWithLootResource = RoomPlayersTracker.Instance.FindPlayerWithRegisteredLootResourceType(LootResourceType.Commons);
                 if(playerWithLootResource != null)
                 {
                     debug.Log("Gathering loot table from sector to spawn loot on death");
                     // LootManager applies its own checks and may return an empty list; its
                     // results join the same spawn batch as the custom loot.
                     var lootDrops = LootManager.Instance.AttemptSpawnLootOnDeath(this);
                     
                     
                     debug.Log("Spawning loot from sector of " + lootDrops.Count + " items");
                     foreach(var lootDrop in lootDrops)
                     {
                         debug.Log(lootDrop.Header + ": " + lootDrop.Name);
                     }
                     
                     lootToSpawn.AddRange(lootDrops);
                 }
                 else
                 {
                     debug.LogError("Missing loot resource for loot needing sector data");
                 }
             }

             // Custom tables are rolled whenever the list has entries; the
             // spawnsLootFromCustomTables flag only matters for the early return above.
             if(customLootTables.Count > 0)
             {
                 var customLootDrops = GetCustomTablesLoot();
                
                 debug.Log("Spawning loot from customTables of " + customLootDrops.Count + " items");
                 foreach(var lootDrop in customLootDrops)
                 {
                     debug.Log(lootDrop.Header + ": " + lootDrop.Name);
                 }
                 
                 lootToSpawn.AddRange(customLootDrops);
             }
             
             if(lootToSpawn.Count > 0)
             {
                 SpawnLootInCurrentPosition(lootToSpawn);
             }

             // This is reached only when no early return fired, including the path where nothing
             // was dropped.
             SpawnerInternal.RemoveSpawnerData(orbitObject.spaceObjectSpawnerGuid, orbitObject.spawnerIndex, true, orbitObject);
         }

         [Obfuscation(Exclude = true)]
         public void SpawnPredefinedLoot()
         {
             // Generates a single spawn from predefinedItemsToSpawn with identity rotation, using
             // the orbit object.
             var spawnedItem = ItemUtils.GenerateSpawnFromAssetWorldPosition(predefinedItemsToSpawn, Quaternion.identity, orbitObject);
             
             debug.Log("Spawning " + spawnedItem.ItemRef);
             spawnedItem.AddLootable(true);

             var lootable = spawnedItem;

             // Every active player's actor number is registered as an observer before the hangar
             // request is made.
             foreach(var player in RoomPlayersTracker.Instance.ActiveGamePlayers)
             {
                 lootable.RegisterObserver(player.Value.ActorNumber);
             }

             // Failures only log an error; the item has already been generated and made lootable
             // by then.
             if(!Hangar.TryGet(out var hangar))
             {
                 debug.LogError("No hangar!");
             }
             else if(!hangar.RequestSpawnLootFromChest(spawnedItem, lootable))
             {
                 debug.LogError("Failed to spawn loot!");
             }
             else
             {
                 debug.Log("Loot spawned!");
             }
         }
         
         [Obfuscation(Exclude = true)]
         public void SpawnLootInCurrentPosition(List<CraftableItemRef> lootToSpawn)
         {
             foreach(var item in lootToSpawn)
             {
                 var earned = Vector3.zero;
                 // The position is recomputed for each item, and a custom transform, when set,
                 // overrides the orbit object's position.
                 var spawnPos = customSpawnTransform != null ? customSpawnTransform.position : orbitObject.transform.position;
                
                 // Whole degrees from 0 to 359, since the int overload excludes 360.
                 var randomDirection = Random.Range(0, 360);
                
                 // Spherical placement: ejectAngle lifts the point above the horizontal plane and
                 // randomDirection turns it around the vertical axis. With spawnRadius 2,
                 // ejectAngle 30 and direction 90, the offset is x 0, z about 1.73 and y 1, so
                 // items sit on a ring of radius about 1.73 at height 1.
                 earned.x = spawnPos.x + spawnRadius * Mathf.Cos(ejectAngle.Radians()) * Mathf.Cos(randomDirection.Radians());
                 earned.z = spawnPos.z + spawnRadius * Mathf.Cos(ejectAngle.Radians()) * Mathf.Sin(randomDirection.Radians());
                 earned.y = spawnPos.y + spawnRadius * Mathf.Sin(ejectAngle.Radians());


                 // SpaceLootableResourceData.Default and false are passed for every item here,
                 // unlike on the predefined spawn path.
                 var spawnedItem = ItemUtils.GenerateSpawnFromAssetWorldPosition(item, Quaternion.identity, earned, SpaceLootableResourceData.Default, false);
                 
                debug.Log("Spawning " + item);
                spawnedItem.AddLootable(true);
            
                var lootable = spawnedItem;
                
                foreach(var player in RoomPlayersTracker.Instance.ActiveGamePlayers)
                {
                    lootable.RegisterObserver(player.Value.ActorNumber);
                }

                if(!Hangar.TryGet(out var hangar))
                {
                    debug.LogError("No hangar!");
                }
                else if(!hangar.RequestSpawnLootFromChest(spawnedItem, lootable))
                {
                    debug.LogError("Failed to spawn loot!");
                }
                else
                {
                    debug.Log("Loot spawned!");
                }
             }
        
        
             
         }

         public List<CraftableItemRef> GetCustomTablesLoot()
         {
             var lootFromCustomSpawned = new List<CraftableItemRef>();
             // An empty table list yields an empty result without applying limiters or rolling.
             if(customLootTables.Count > 0)
             {
                 foreach(var customLootTable in customLootTables)
                 {
                     // ApplyLimiters trims each entry's Amount through its limiters and then
                     // splits multi-amount entries into single-amount ones.
                     customLootTable.ApplyLimiters();

                 }
                
                 if(customLootTablesRolls.Count > 0)
                 {
                     foreach(var lootRollConfig in customLootTablesRolls)
                     {
                         debug.Log($"Custom - Rolling for chances {lootRollConfig.ChanceToRollLoot}");
                         if(lootRollConfig.AttemptRoll())
                         {
                             // A passing roll tries every table, so two tables can give two items
                             // for one roll; AttemptRetrieveLoot returns null on failure, and the
                             // pattern filters that out.
                             foreach(var customLootTable in customLootTables)
                             {
                                 if(customLootTable.AttemptRetrieveLoot(lootRollConfig.Rarity, out var _)
                                     is {} retrievedTableEntry)
                                 {
                                     debug.Log($"Custom loot table trying to drop a {retrievedTableEntry.Name}");
                                     lootFromCustomSpawned.Add(retrievedTableEntry);
                                 }
                             }
                         }
                     }
                 }
             }
             return lootFromCustomSpawned;
         }
     }
 }
