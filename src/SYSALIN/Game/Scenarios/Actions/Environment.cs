using System.Collections.Generic;
using SYSALIN.Graphics;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// The ship environment scenario actions act on: its doors, grouped into door collections, one
    /// per pair of zones a door joins and door type (airlock or normal). The collections are
    /// gathered from the scene's doors the first time they are asked for.
    /// </summary>
    public class Environment : MonoBehaviour
    {
        private List<DoorCollection> _doorCollections;

        /// <summary>
        /// Every door collection of the ship.
        /// </summary>
        public List<DoorCollection> DoorCollections
        {
            get
            {
                if (_doorCollections == null)
                {
                    _doorCollections = new List<DoorCollection>();
                    foreach (var door in FindObjectsOfType<AbstractDoor>())
                    {
                        var collection = _doorCollections.Find(c => c.Holds(door));
                        if (collection == null)
                        {
                            collection = new DoorCollection(door.ZoneA, door.ZoneB, DoorCollection.TypeFlagOf(door));
                            _doorCollections.Add(collection);
                        }
                        collection.doors.Add(door);
                    }
                }
                return _doorCollections;
            }
        }

        /// <summary>
        /// The indexes, in <see cref="DoorCollections"/>, of the collections whose doors join
        /// <paramref name="zoneA"/> and <paramref name="zoneB"/> (in either order).
        /// </summary>
        public List<int> GetDoorCollectionsForZones(PlayerShipZoneTrigger.ZoneType zoneA, PlayerShipZoneTrigger.ZoneType zoneB)
        {
            var indexes = new List<int>();
            for (int i = 0; i < DoorCollections.Count; i++)
            {
                if (DoorCollections[i].JoinsZones(zoneA, zoneB))
                {
                    indexes.Add(i);
                }
            }
            return indexes;
        }

        /// <summary>
        /// The door collections at the given indexes of <see cref="DoorCollections"/>.
        /// </summary>
        public List<DoorCollection> GetDoorCollectionByZones(List<int> collectionIndexes)
        {
            var collections = new List<DoorCollection>();
            foreach (var index in collectionIndexes)
            {
                collections.Add(DoorCollections[index]);
            }
            return collections;
        }

        /// <summary>
        /// The door collections whose door type is one of the flags set in
        /// <paramref name="typeFlags"/> (1 normal, 2 airlock); no flag selects none.
        /// </summary>
        public List<DoorCollection> GetDoorCollectionsByTypeFlag(int typeFlags)
        {
            return DoorCollections.FindAll(c => (c.typeFlag & typeFlags) != 0);
        }
    }

    /// <summary>
    /// The doors of the ship that join the same two zones and are of the same type, locked and
    /// unlocked together.
    /// </summary>
    public class DoorCollection
    {
        public const int NormalTypeFlag = 1 << 0;
        public const int AirlockTypeFlag = 1 << 1;

        public readonly PlayerShipZoneTrigger.ZoneType zoneA;
        public readonly PlayerShipZoneTrigger.ZoneType zoneB;
        public readonly int typeFlag;
        public readonly List<AbstractDoor> doors = new List<AbstractDoor>();

        public DoorCollection(PlayerShipZoneTrigger.ZoneType zoneA, PlayerShipZoneTrigger.ZoneType zoneB, int typeFlag)
        {
            this.zoneA = zoneA;
            this.zoneB = zoneB;
            this.typeFlag = typeFlag;
        }

        /// <summary>
        /// The type flag of a door: airlock for an airlock door, normal otherwise.
        /// </summary>
        public static int TypeFlagOf(AbstractDoor door)
        {
            return door is AirlockDoor ? AirlockTypeFlag : NormalTypeFlag;
        }

        /// <summary>
        /// True when the door belongs here: same zones (either order) and same type.
        /// </summary>
        public bool Holds(AbstractDoor door)
        {
            return TypeFlagOf(door) == typeFlag && JoinsZones(door.ZoneA, door.ZoneB);
        }

        public bool JoinsZones(PlayerShipZoneTrigger.ZoneType a, PlayerShipZoneTrigger.ZoneType b)
        {
            return (zoneA == a && zoneB == b) || (zoneA == b && zoneB == a);
        }

        /// <summary>
        /// Locks every door of the collection.
        /// </summary>
        public void Lock()
        {
            foreach (var door in doors)
            {
                door.ManualTriggerLockState(true);
            }
        }

        /// <summary>
        /// Unlocks every door of the collection (permanently locked doors stay locked).
        /// </summary>
        public void Unlock()
        {
            foreach (var door in doors)
            {
                door.ManualTriggerLockState(false);
            }
        }
    }
}
