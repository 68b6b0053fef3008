/*
 * Decides which items an area's loot spawn locations will hold and assigns them at startup. Start
 * resolves the owning platform and stops early when loot spawning is turned off in debug settings
 * or the game runs in demo mode. It then falls back to the current sector's loot setup when none
 * is configured, shuffles every table, prunes destroyed locations and, when allowed, calls
 * SpawnLoot. SpawnLoot gathers entries through InitializeLoot and makes sure each location is
 * initialized and registered with its parent NPC and orbit object. It then hands items out
 * round-robin and marks each location lootable. ConstructionComplete repeats only the setup
 * fallback and shuffle, without spawning.
 */
using System.Reflection;
 using System.Collections;
 using System.Collections.Generic;
 using System.Linq;
 using SYSALIN.Game.Scenarios;
 using SYSALIN.Profile;
 using SYSALIN.Space;
 using UnityEngine;
 using Random = UnityEngine.Random;
 
 namespace Gameplay.Loot
 {
     public partial class LootArea : MonoBehaviour
     {
         public List<LootSpawnLocation> LootSpawnLocations;
         public bool UseSessionScalingLootTable;
         public List<AreaLootSetup> AreaLootSetups;
         public List<LootRollConfig> ScalingLootRollConfigs;
         public CompositeSpacePlatform compositeSpacePlatform;
 
         public readonly List<DynamicLootAdder> dynamicLootAdders = new();
         [System.NonSerialized]
         public bool AutoSpawnLoot = true;
         
         [Obfuscation(Exclude = true)]
         public void RegisterDynamicLootAdder(DynamicLootAdder adder)
         {
             // Appends without checking for duplicates.
             dynamicLootAdders.Add(adder);
         }
         
         [Obfuscation(Exclude = true)]
         public IEnumerator Start()
         {
             if(compositeSpacePlatform == null)
             {
                 compositeSpacePlatform = transform.GetComponentInParent<SpaceObjectCompositeControllerV2>().root;
             }
                 
             // Ending the coroutine here leaves setups, locations and roll configs untouched, so
             // nothing spawns from this area.
             if(!SYSALIN.Game.DebugSettings.Instance.enableLootSpawn)
             {
                 yield break;
             }
             
             if(GameRestarter.Instance != null && GameRestarter.Instance.IsInDemoMode())
             {
                 yield break;
             }
             
             debug.Log($"{nameof(LootArea)} - {this} is starting...");
             debug.Log($"{nameof(LootArea)} - {this} usesSessionLootTables: {UseSessionScalingLootTable}");
             debug.Log($"{nameof(LootArea)} - {this} has {LootSpawnLocations.Count} loot spawn locations");
             debug.Log($"{nameof(LootArea)} - {this} has {AreaLootSetups.Count} custom loot setups");
             
             
             // An area with no custom setups takes the sector's setup as its only entry; if the
             // sector lookup fails, the list stays empty and the loops below do nothing.
             if(AreaLootSetups.NoItems())
             {
                 if(LootArea.TryGetLootTableForCurrentSector(true, out var areaLootSetup, out var rollConfig))
                 {
                     AreaLootSetups = new List<AreaLootSetup>()
                     {
                         areaLootSetup
                     };
                 }
             }
             debug.Log($"{nameof(LootArea)} - {this} has {AreaLootSetups.Count} custom loot setups");

             // All setups share one seed here, so tables in different setups are shuffled with the
             // same sequence of random keys; ShuffleTable also splits multi-amount entries into
             // single ones.
             var seed = Random.Range(0, int.MaxValue);
             for (int i = 0; i < AreaLootSetups.Count; i++)
             {
                 var areaLootSetup = AreaLootSetups[i];
                 
                 foreach (var lootTable in areaLootSetup.Tables)
                 {
                     lootTable.ShuffleTable(seed);
                 }
             }
             
             // to avoid them having 0
             SanitizeSpawnLocationsArray();
         
             // Loot is assigned here only when AutoSpawnLoot is still set and there is either no
             // LootManager or one reporting IsInternal; otherwise Start assigns nothing.
             if (AutoSpawnLoot && (LootManager.Instance == null || LootManager.Instance.IsInternal))
             {
                 SpawnLoot();
             }
         
             // When no scaling roll configs are set, the list is rebuilt from the Copy() of each
             // roll config in the sector's setup.
             if(ScalingLootRollConfigs.NoItems())
             {
                 if(LootArea.TryGetLootTableForCurrentSector(true, out var areaLootSetup, out var rollConfig))
                 {
                     ScalingLootRollConfigs = areaLootSetup.LootRollConfigs.ConvertAll(r => r.Copy());
                 }
             }
             
         }
         
         [Obfuscation(Exclude = true)]
         public void ConstructionComplete()
         {
             if(AreaLootSetups.NoItems())
             {
                 if(LootArea.TryGetLootTableForCurrentSector(true, out var areaLootSetup, out var rollConfig))
                 {
                     AreaLootSetups = new List<AreaLootSetup>()
                     {
                         areaLootSetup
                     };
                 }
             }

             var seed = Random.Range(0, int.MaxValue);
             foreach (var areaLootSetup in AreaLootSetups)
             {
                 foreach (var lootTable in areaLootSetup.Tables)
                 {
                     lootTable.ShuffleTable(seed);
                 }
             }
         }

         [Obfuscation(Exclude = true)]
         public void SpawnLoot()
         {
             if(compositeSpacePlatform == null)
             {
                 compositeSpacePlatform = GetComponentInParent<CompositeSpacePlatform>();
             }
             
             // destroyOnDeath is only logged below; a missing platform counts as false.
             var destroyOnDeath = compositeSpacePlatform != null && compositeSpacePlatform.shouldDestroyOnDeath;
             
             debug.Log($"Attempting to spawn loot in loot area {name} - destroyOnDeath: {destroyOnDeath}");
             var lootToSpawn = InitializeLoot();
             debug.Log($"Total loot to spawn after initialization: {lootToSpawn.Count}");
             if(lootToSpawn.NoItems())
             {
                 return;
             }
         
             debug.Log($"Loot spawn locations: {LootSpawnLocations.Count}");
             // Every location is initialized and registered before its spawn points are logged, so
             // the counts printed next reflect the initialized state.
             foreach(var chest in LootSpawnLocations)
             {
                 VerifyTracking(chest);
             }
             
             debug.Log($"After adding missing links");
             foreach(var chest in LootSpawnLocations)
             {
                 var asArray = chest.GetSpawnLocations().ToArray();
                 debug.Log($"For LootSpawnLocation {chest} locations is: {asArray.Length}");
             }
         
             // This is checked after the loops above, which do nothing for an empty list;
             // returning here skips distribution and AddLootable.
             if(LootSpawnLocations.NoItems())
             {
                 debug.LogWarning("not loot spawn locations, the avatar prefabs in these locations are added via gameobjects active state that they are called in reality at runtime, so make sure you hit "+
                           "[Alt + F9] in the LootSpawnLocations gameobject to generate the 3d prefabs! and then you can move them dynamically without the prefab going, dont forget to disable and enable the look area if after updating chests");
                 return;
             }
         
             SpawnLootInLootSpawnLocations(lootToSpawn);

             foreach (var item in LootSpawnLocations)
             {
                 item.AddLootable();
             }
             debug.Log($"Successfully spawned loot in {name}");
         }

         [Obfuscation(Exclude = true)]
         public List<LootTableEntry> InitializeLoot()
         {
             var lootToSpawn = new List<LootTableEntry>();
             int i = 0;
             var seed = Random.Range(0, int.MaxValue);
             foreach (var areaLootSetup in AreaLootSetups)
             {
                 // Each setup gets its own shuffle seed, so seed 500 gives 500, 501 and 502 for
                 // three setups, while GetLootToSpawn receives the shared seed.
                 var shuffleIndex = (seed+i);
                 var debugLootToSpawnAmount =  areaLootSetup.DebugGetLootToSpawnAmount(shuffleIndex);
                 foreach (var lootTable in areaLootSetup.Tables)
                 {
                     lootTable.ShuffleTable(shuffleIndex);
                 }
                 
                 var retrieved = GetLootToSpawn(areaLootSetup, seed, out List<LootRollConfig> debugConfigs);

                 debug.Log($"{nameof(InitializeLoot)} retrievedCount: {retrieved.Count}, debugLootToSpawnAmount: {debugLootToSpawnAmount} {areaLootSetup}");
                 lootToSpawn.AddRange(retrieved);
                 i++;
             }

             debug.Log(lootToSpawn.Joined(", ", l => l.ItemRef));
             return lootToSpawn;
         }

         [Obfuscation(Exclude = true)]
         public void SanitizeSpawnLocationsArray()
         {
             // Walks backwards so RemoveAt does not shift items not yet visited; destroyed Unity
             // objects compare equal to null and are removed too.
             for(int i = LootSpawnLocations.Count-1; i >= 0; i--)
             {
                 if(LootSpawnLocations[i] == null)
                 {
                     debug.LogWarning($"[{nameof(LootArea)}] Found null loot spawn location, most likely it died on its own, removing it from the tracking list.", this);
                     LootSpawnLocations.RemoveAt(i);
                 }
             }
         }
         
         [Obfuscation(Exclude = true)]
         public void SpawnLootInLootSpawnLocations(List<LootTableEntry> lootToDistribute)
         {
             // index persists across items, so assignment continues round-robin: with locations A,
             // B and C and three items allowed everywhere, the items go to A, B and C in turn.
             int index = 0;
             if(lootToDistribute.Count != 0)
             {
                 if(compositeSpacePlatform == null)
                 {
                     compositeSpacePlatform = GetComponentInParent<CompositeSpacePlatform>();
                 }

                 var prettyPrintLoot = "LootToSpawn: \n";
                 foreach(var lootToSpawn in lootToDistribute)
                 {
                     var spawnLocationType = lootToSpawn.PossibleSpawnLocationTypes;
                     var iteration = 0;
                     var validSpawnLocation = false;
                     var lootSpawnLocation = (LootSpawnLocation)null;
                     while(!validSpawnLocation)
                     {
                         // The location is read before the wrap, and the 50-attempt cap is checked
                         // before the wrap too. An item that no location accepts is skipped after
                         // 50 tests, which revisits locations when there are fewer than 50.
                         lootSpawnLocation = LootSpawnLocations[index++];
                         if(++iteration > 50)
                         {
                             break;
                         }
                         
                         index %= LootSpawnLocations.Count;
                         if(lootSpawnLocation.AllowsItem(lootToSpawn))
                         {
                             validSpawnLocation = true;
                         }
                     }

                     // An item with no accepting location is dropped from this distribution
                     // without a log line.
                     if(!validSpawnLocation)
                     {
                         continue;
                     }

                     // A later item that lands on the same location replaces the earlier
                     // assignment, since SetItemToSpawn overwrites assignedItem.
                     lootSpawnLocation.SetItemToSpawn(lootToSpawn.ItemRef);
                     
                     prettyPrintLoot += $"Item {lootToSpawn.ItemRef} assigned to {lootSpawnLocation} {lootSpawnLocation.SpawnLocationType}\n";
                     debug.Log($"Single loot assigned to spawn ({lootSpawnLocation.name}) in area {name}");
                 }
                 
                 debug.Log(prettyPrintLoot);
             }
         }
         
         [Obfuscation(Exclude = true)]
         public void VerifyTracking(LootSpawnLocation lootSpawnLocation)
         {
             // Initialize runs at most once per location on this path because it sets initialized.
             if(!lootSpawnLocation.initialized)
             {
                 lootSpawnLocation.Initialize();
             }

             var parentNpcBehavior = lootSpawnLocation.GetComponentInParent<NPCBehavior>();
             // Both registrations skip duplicates, so repeated calls add nothing further.
             if(parentNpcBehavior != null && !parentNpcBehavior.registeredLootAreas.Contains(this))
             {
                 parentNpcBehavior.registeredLootAreas.Add(this);
             }
             
             var parentSpaceObject = lootSpawnLocation.GetComponentInParent<OrbitObject>();
             if(parentSpaceObject != null && !parentSpaceObject.registeredLootLocations.Contains(lootSpawnLocation))
             {
                 parentSpaceObject.registeredLootLocations.Add(lootSpawnLocation);
             }
         }
     }
 }
