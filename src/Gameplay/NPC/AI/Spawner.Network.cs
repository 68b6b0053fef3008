using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Which spawns belong to this spawner on this client, the spawners announced in the room,
    /// and the removal of a destroyed unit from its entry.
    /// </summary>
    public partial class Spawner
    {
        private static readonly Dictionary<int, Spawner> AnnouncedSpawners = new Dictionary<int, Spawner>();

        private readonly HashSet<int> _claimedTargets = new HashSet<int>();

        /// <summary>
        /// The spawners announced in the room, by their view id.
        /// </summary>
        public static IReadOnlyDictionary<int, Spawner> NetworkSpawners => AnnouncedSpawners;

        /// <summary>
        /// True on the client that owns the spawner, which builds and runs its spawns.
        /// </summary>
        public bool IsMySpawn()
        {
            return photonView == null || photonView.IsMine;
        }

        /// <summary>
        /// True when the object with this view id was claimed by this spawner.
        /// </summary>
        public bool IsClaimedTarget(int viewId)
        {
            return _claimedTargets.Contains(viewId);
        }

        /// <summary>
        /// Makes the spawner known in the room under its view id.
        /// </summary>
        public void RPC_AnnounceNetworkSpawner()
        {
            if (photonView == null)
            {
                return;
            }

            AnnouncedSpawners[photonView.ViewID] = this;
            Debug.Log($"Spawner {name} announced with view {photonView.ViewID}");
        }

        /// <summary>
        /// Claims the object with this view id as a target of this spawner.
        /// </summary>
        public void RPC_SpawnerTargetIsMine(int viewId)
        {
            _claimedTargets.Add(viewId);
        }

        /// <summary>
        /// Takes a destroyed unit out of the entry that spawned it.
        /// </summary>
        public void RemoveSpawnEntryUnit(OrbitObject unit, UnitEntry entry)
        {
            if (entry is SpawnerUnitEntry spawnerEntry)
            {
                spawnerEntry.UnitDestroyed(unit);
                foreach (List<OrbitObject> units in spawnerEntry.ActiveUnits)
                {
                    units.Remove(unit);
                }

                spawnerEntry.ActiveUnits.RemoveAll(units => units.Count == 0);
            }

            if (unit != null && unit.photonView != null)
            {
                _claimedTargets.Remove(unit.photonView.ViewID);
            }
        }
    }
}
