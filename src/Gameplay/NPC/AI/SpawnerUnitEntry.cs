using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using ResourceAssets;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Describes what one entry spawns, either a single prefab or a group of prefabs with amounts,
    /// depending on SpawnType.
    /// </summary>
    [System.Serializable]
    public class UnitEntry
    {
        /// <summary>
        /// Chooses which of ObjectRef or Group is meant to be read for this entry.
        /// </summary>
        public SpawnerUnitSpawnType SpawnType;
        [CloneStarObjectPicker]
        public CloneStarObjectRef ObjectRef;
        
        public SpawnerEntryGroup Group;
        
        [System.Serializable]
        public struct SpawnerEntry
        {
            [CloneStarObjectPicker]
            public CloneStarObjectRef ObjectRef;
            /// <summary>
            /// How many copies of ObjectRef this group entry contributes.
            /// </summary>
            public int Amount;
        }

        [System.Serializable]
        public enum SpawnerUnitSpawnType
        {
            Prefab,
            Group
        }

        [System.Serializable]
        public class SpawnerEntryGroup
        {
            public List<SpawnerEntry> ObjectEntries;

            /// <summary>
            /// How far apart the group's objects are scattered around their spawn point.
            /// </summary>
            public float spawnScatterRadius;

            /// <summary>
            /// The entry this group belongs to; set when the entry hands the group out.
            /// </summary>
            [System.NonSerialized]
            public UnitEntry unitEntry;

            /// <summary>
            /// The object the group spawns first; none for an empty group.
            /// </summary>
            public CloneStarObjectRef guid =>
                ObjectEntries != null && ObjectEntries.Count > 0 ? ObjectEntries[0].ObjectRef : null;
        }

        /// <summary>
        /// What an entry spawns, as the spawn helpers name it: one object, an object group, or a
        /// group of entries.
        /// </summary>
        public enum UnitSpawnType
        {
            ObjectRef,
            ObjectGroup,
            SpawnerEntryGroup
        }

        /// <summary>
        /// A prefab entry spawns its object; a group entry spawns its group of entries.
        /// </summary>
        public UnitSpawnType spawnType =>
            SpawnType == SpawnerUnitSpawnType.Group ? UnitSpawnType.SpawnerEntryGroup : UnitSpawnType.ObjectRef;

        /// <summary>
        /// The entry's group, linked back to the entry.
        /// </summary>
        public SpawnerEntryGroup spawnerEntryGroup
        {
            get
            {
                if (Group != null)
                {
                    Group.unitEntry = this;
                }

                return Group;
            }
        }

        /// <summary>
        /// An object group to spawn whole; entries made in the editor leave it empty.
        /// </summary>
        public CsObjectGroup objectGroup;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SpawnableObject( CloneStarObjectRef obj )
        {
            return default;
        }

        public int CombinedIntensity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetCombinedIntensity();
            }
        }

        /// <summary>
        /// The intensity of all the entry spawns at once, by the intensity table: its object, or
        /// each of its group's objects as many times as the group holds it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCombinedIntensity()
        {
            IntensityTable table = IntensityTable.Current;
            if (SpawnType == SpawnerUnitSpawnType.Prefab)
            {
                return ObjectRef != null ? table.GetIntensity(ObjectRef.GUID) : 0;
            }

            int intensity = 0;
            if (Group?.ObjectEntries != null)
            {
                foreach (SpawnerEntry entry in Group.ObjectEntries)
                {
                    if (entry.ObjectRef != null)
                    {
                        intensity += entry.Amount * table.GetIntensity(entry.ObjectRef.GUID);
                    }
                }
            }
            return intensity;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return default;
        }
    }
    
    /// <summary>
    /// A unit entry with runtime spawn tracking and limiters that can hold back spawning of this
    /// entry.
    /// </summary>
    [System.Serializable]
    public partial class SpawnerUnitEntry : UnitEntry
    {
        /// <summary>
        /// chosen ones will be limited in the SpawnerUnitPlanner
        /// </summary>
        [UnityEngine.SerializeReference]
        public SpawnerUnitLimiter[] SpawnerUnitLimiters;

        /// <summary>
        /// Each inner list holds the units of one spawn, so a group spawn stays together as one
        /// item.
        /// </summary>
        public readonly List<List<OrbitObject>> ActiveUnits = new List<List<OrbitObject>>();
        
        /// <summary>
        /// Runtime only, not saved with the asset; compared against by the cooldown limiter.
        /// </summary>
        [System.NonSerialized]
        public int LastDeathTimeStamp;
        
        /// <summary>
        /// Runtime only; the intensity limiter compares its threshold against this value.
        /// </summary>
        [System.NonSerialized]
        public float SpawnerTargetIntensity;

        /// <summary>
        /// The spawner this entry spawns for; set when the spawner takes the entry.
        /// </summary>
        [System.NonSerialized]
        public Spawner Spawner;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            if (SpawnerUnitLimiters == null)
            {
                return;
            }
            foreach (SpawnerUnitLimiter limiter in SpawnerUnitLimiters)
            {
                limiter?.Initialize(this);
            }
        }

        public void Initialize(Spawner spawner)
        {
            SetSpawner(spawner);
            Initialize();
        }

        public void SetSpawner(Spawner spawner)
        {
            Spawner = spawner;
        }

        /// <summary>
        /// Whether one of the entry's limiters holds its spawning back now.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasActiveLimiter()
        {
            if (SpawnerUnitLimiters == null)
            {
                return false;
            }
            foreach (SpawnerUnitLimiter limiter in SpawnerUnitLimiters)
            {
                if (limiter != null && limiter.IsLimitActive())
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Keeps the units of one spawn as one item of ActiveUnits and hears each one's death.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TrackSpawnedUnitEntry(List<OrbitObject> units)
        {
            var tracked = new List<OrbitObject>();
            foreach (OrbitObject unit in units)
            {
                if (unit != null)
                {
                    unit.OnDestroyed += UnitDestroyed;
                    tracked.Add(unit);
                }
            }
            if (tracked.Count > 0)
            {
                ActiveUnits.Add(tracked);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSwarmDroneAdded(Drone drone)
        {
        }

        /// <summary>
        /// Takes a dead unit out of its spawn and stamps the time of death for the cooldown
        /// limiter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnitDestroyed(OrbitObject unit)
        {
            if (unit != null)
            {
                unit.OnDestroyed -= UnitDestroyed;
            }
            LastDeathTimeStamp = Photon.Pun.PhotonNetwork.ServerTimestamp;
            foreach (List<OrbitObject> units in ActiveUnits)
            {
                units.Remove(unit);
            }
            ActiveUnits.RemoveAll(units => units.Count == 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            foreach (List<OrbitObject> units in ActiveUnits)
            {
                foreach (OrbitObject unit in units)
                {
                    if (unit != null)
                    {
                        unit.OnDestroyed -= UnitDestroyed;
                    }
                }
            }
            ActiveUnits.Clear();
        }
    }
}
