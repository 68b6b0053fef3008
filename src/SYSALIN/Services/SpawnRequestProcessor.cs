using System;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Spawns orbital objects in the current sector by their resource name (the id's text), and
    /// passes on requests for the sector's adventures.
    /// </summary>
    public static class SpawnRequestProcessor
    {
        /// <summary>
        /// Raised with whether the adventures are to be spawned; whatever places adventures
        /// listens.
        /// </summary>
        public static event Action<bool> AdventuresRequested;

        public static void SpawnAdventures(bool spawn)
        {
            AdventuresRequested?.Invoke(spawn);
        }

        public static GameObject SpawnOrbitalObjectRequest(string resourceName)
        {
            return Spawn(resourceName, false);
        }

        /// <summary>
        /// As SpawnOrbitalObjectRequest, with the object told (its first instantiation value) to
        /// warp in.
        /// </summary>
        public static GameObject SpawnOrbitalObjectWarpIn(string resourceName)
        {
            return Spawn(resourceName, true);
        }

        /// <summary>
        /// At the sector's centre; nothing without a sector or name.
        /// </summary>
        private static GameObject Spawn(string resourceName, bool warpIn)
        {
            var sector = GameSessionSector.ClientSector;
            if (sector == null || string.IsNullOrEmpty(resourceName))
                return null;
            return PhotonNetwork.Instantiate(resourceName, sector.SectorCenter, Quaternion.identity, 0, new object[] { warpIn });
        }
    }
}
