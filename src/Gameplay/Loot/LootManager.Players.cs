using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// LootManager's checks against the players: loot is spawned ahead of time only out of the
    /// players' sight, and areas spawn their own loot while the manager is internal.
    /// </summary>
    public partial class LootManager
    {
        /// <summary>
        /// Within this distance of the players' ship loot is no longer spawned ahead of time.
        /// </summary>
        [SerializeField]
        public float preemptiveLootSpawnDistance = 1000f;

        /// <summary>
        /// While set, loot areas spawn their loot themselves on start.
        /// </summary>
        [SerializeField]
        public bool IsInternal = true;

        public bool IsAnyPlayerCloser(Vector3 position)
        {
            PlayerControlledShip ship = PlayerControlledShip.LocalPlayerShip;
            if (ship == null)
            {
                return false;
            }

            return (ship.transform.position - position).sqrMagnitude < preemptiveLootSpawnDistance * preemptiveLootSpawnDistance;
        }
    }
}
