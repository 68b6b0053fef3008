using System.Reflection;
 using System.Collections.Generic;
 using System.Linq;
 using SYSALIN.Space;
 using ResourceAssets;
 using UnityEngine;
 using UnityEngine.Serialization;
 
 namespace Gameplay.Loot
 {
     /// <summary>
     /// This class holds data for possible loot spawn locations
     /// A LootSpawnLocation can really spawn any kind of loot at the location
     /// which means that its a possible spawn location for that type of loot (LootRarities)
     /// </summary>
     public partial class LootSpawnLocation : MonoBehaviour
     {
         public LootRarities AllowedRarities;

         [EnumFlagsSingleSelect(typeof(LootSpawnLocationType))]
         public LootSpawnLocationType SpawnLocationType;

         [CsTagRef]
         public List<ScriptableObjectRef> SpawnedItemsTags;
         public bool SpawnItemIncludeSolarSystemTag;

         
         public List<Transform> PossibleSpawnLocations;
         public float MaxSpawnOffset;
         
         public bool RandomizeRotation;
         [FormerlySerializedAs("MaxChestYRotationDegrees")]
         public float StandingYRotation;
         
         CraftableItemRef assignedItem;

         public CraftableItemRef ItemToSpawn
         {
             [Obfuscation(Exclude = true)]
             get => assignedItem;
             [Obfuscation(Exclude = true)]
             set => assignedItem = value;
         }


         public Transform spawnLocationTransform;

         public OrbitObject parentOrbitObject;

         public GameSessionSector sector;

         public SYSALIN.Server.Game.Loot.TreasureChest chest;

         public bool initialized;
         
         [Obfuscation(Exclude = true)]
         public void Awake()
         {
             // Warning only; the component keeps running without a parent OrbitObject.
             if(!GetComponentInParent<OrbitObject>())
             {
                 // just sanity check, we tried using this component (LootSpawnLocation) on several spawning locations and due to change of plan it ended up going nowhere
                 // so this error is just for sanity check, if it reaches this point due to not being on a parent spawner, let's check it up
                 Debug.LogWarning("The component LootSpawnLocation marked that this gameobject should have a parent OrbitObject but it doesn't, so this component is just being useless", this);
             } 
         }

         /// <summary>
         /// This could solve the timing issue where whatever called the initialize was called in Awake order, but in
         /// other parts (Start method) we want to setup new physics for the spawned loot and that would generate a problem with a missing initialize
         /// </summary>
         [Obfuscation(Exclude = true)]
         public void Initialize()
         {
             // already assigned, so we don't need to regenerate the loot when sector is changed
             if(LootSpawnLocator.TryGetAssignedSpawnLocation(spawnLocationTransform, out var assignedSpawnLocation) 
                 && assignedSpawnLocation.TryGetComponent<SYSALIN.Server.Game.Loot.TreasureChest>(out var assignedChest))
             {
                 chest = assignedChest;
             }
             else if(chest == null)
             {
                 chest = GetComponentInChildren<SYSALIN.Server.Game.Loot.TreasureChest>();
             }
             
             // The fallback is assigned after the locator lookup above, so that first lookup may
             // receive null.
             if(spawnLocationTransform == null)
             {
                 spawnLocationTransform = this.transform;
             }

             if(chest != null)
             {
                 if(!LootSpawnLocator.TryAssignSpawnLocation(spawnLocationTransform, chest.gameObject))
                 {
                     debug.LogWarning($"[LootSpawnLocation] failed to assign chest {chest}");
                 }

                 // The chest inherits this location's rarity filter and standing rotation.
                 chest.RestrictedRarities = AllowedRarities;
                 chest.StandingYRotation = StandingYRotation;
             }

             
             sector = GameSession.Instance.ActiveSector;
             parentOrbitObject = GetComponentInParent<OrbitObject>();
             initialized = true;
         }

         [Obfuscation(Exclude = true)]
         public void SetItemToSpawn(CraftableItemRef itemToSpawn)
         {
             if(itemToSpawn == null)
             {
                 debug.LogError("Item to spawn ref is null");
             }
             this.assignedItem = itemToSpawn;
             
             // Requires Initialize to have found a chest; the null item is logged but still
             // forwarded.
             chest.SetPackageToBeSpawned(assignedItem);
             
         }

         [Obfuscation(Exclude = true)]
         public Vector3 GetSpawnerPositionAndRotation()
         {
              var initialSpawnerPosition = spawnLocationTransform.position;
              var newPosition = initialSpawnerPosition;
              
              
 
              newPosition.x += Random.Range(-MaxSpawnOffset, MaxSpawnOffset);
              newPosition.y += Random.Range(-MaxSpawnOffset, MaxSpawnOffset);
              newPosition.z += Random.Range(-MaxSpawnOffset, MaxSpawnOffset);
             
              // Rotates this component's transform as a side effect, not the returned position.
              var yRotation = RandomizeRotation == false ? spawnLocationTransform.eulerAngles.y : Random.Range(0, 360f);
              
              transform.eulerAngles = new Vector3(transform.eulerAngles.x, yRotation, transform.eulerAngles.z);
              
              return newPosition;
         }
         
         [Obfuscation(Exclude = true)]
         public Transform GetRandomLocationFromList()
         {
             if(PossibleSpawnLocations == null || PossibleSpawnLocations.Count == 0)
                 return spawnLocationTransform;

             var transformIndex = Random.Range(0, PossibleSpawnLocations.Count);
             var transformReturned = PossibleSpawnLocations[transformIndex];
             // Each pick removes the transform, so repeated calls never return the same one until
             // the list is empty, then fall back to spawnLocationTransform.
             PossibleSpawnLocations.RemoveAt(transformIndex);
             return transformReturned;
         }
         
         [Obfuscation(Exclude = true)]
         public override string ToString()
         {
             return $"({nameof(LootSpawnLocation)} - {spawnLocationTransform.name}|Types ${SpawnLocationType})";
         }

         [Obfuscation(Exclude = true)]
         public void TryAddToParent()
         {
         }

         /// <summary>
         /// Used to check if this is indeed a spawn location for the given loot item
         /// </summary>
         [Obfuscation(Exclude = true)]
         public bool AllowsItem(LootTableEntry item)
         {
             // A type or rarity filter of zero accepts everything.
             var spawnLocationMatch = (SpawnLocationType == 0 || (SpawnLocationType & item.PossibleSpawnLocationTypes) != 0);
             
             if(!spawnLocationMatch)
             {
                 return false;
             }

             // all loot that is being present when a solarSystem is visited
             var solarSystem = gameObject.transform.parent;
             // Assumes a parent holding SsDynamicWaterSurface with system data; this throws
             // otherwise.
             var solarSystemTag = solarSystem.GetComponentInChildren<SsDynamicWaterSurface>().sourceOnlySolarSystemData.solarSystemDataContainer.Value.scriptableTags.Where(x => x is SolarSystemTagSO);
             var hasSolarSystemTag = SpawnItemIncludeSolarSystemTag && solarSystemTag.Any(x => item.ItemRef.Tags.Contains(x));
             // Passing either the solar-system tag or the desired tags is enough.
             var itemTagsMatch = hasSolarSystemTag || SYSALIN.Tags.HasDesiredTag(item.ItemRef, SpawnedItemsTags);
       
             if(itemTagsMatch == false)
             {
                 return false;
             }
             
             var allowed = (AllowedRarities == 0 || (AllowedRarities & item.LootRarity) != 0);

             if(!allowed)
             {
                 return false;
             }
             
             return true;
         }    
     }
 }
