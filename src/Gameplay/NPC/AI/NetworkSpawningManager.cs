using System;
using System.Collections.Generic;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Takes spawn requests for units, keeps them until they are handled, and tells its
    /// listeners of each one.
    /// </summary>
    public static class NetworkSpawningManager
    {
        /// <summary>
        /// Draws the ids of spawned units.
        /// </summary>
        public static readonly Random Rand = new Random();

        /// <summary>
        /// The requests made and not yet handled, oldest first.
        /// </summary>
        public static readonly List<SpawnRequest> PendingRequests = new List<SpawnRequest>();

        /// <summary>
        /// Raised with each request as it is made.
        /// </summary>
        public static event Action<SpawnRequest> OnSpawnRequested;

        public static void SpawnUnit(SpawnRequest request)
        {
            PendingRequests.Add(request);
            OnSpawnRequested?.Invoke(request);
        }
    }
}
