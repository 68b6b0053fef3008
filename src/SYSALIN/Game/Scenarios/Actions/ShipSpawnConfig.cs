using System;
using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// How a ship was spawned, kept on the ship (OrbitObject.Config) so that a respawn builds it
    /// alike: the prefab it was made from and the kinds of slot that start active.
    /// </summary>
    [Serializable]
    public class ShipSpawnConfig
    {
        /// <summary>
        /// The ship's make-up: the prefab that is spawned for it.
        /// </summary>
        [Serializable]
        public class ShipHierarchy
        {
            public CloneStarObjectRef prefab;

            /// <summary>
            /// Spawns the ship at the position under the root, keeps the config it was made with,
            /// lets it jump in when asked and hands it to onSpawned, then to onFinished; null when there is
            /// no prefab.
            /// </summary>
            public OrbitObject TraceNestInWorld(Transform root, Vector3 position, int level, bool jumpIn, bool jumpBeginsCharged, Action<OrbitObject> onSpawned, Action<OrbitObject> onFinished, ShipSlot.SlotType activeObjects)
            {
                var ship = GameSpawner.Instance.SpawnByGUID(prefab, position, Quaternion.identity) as OrbitObject;
                if (ship == null)
                {
                    return null;
                }

                if (root != null)
                {
                    ship.transform.SetParent(root, true);
                }
                ship.Config = new ShipSpawnConfig { hierarchy = this, activeSlots = activeObjects };
                onSpawned?.Invoke(ship);

                if (jumpIn)
                {
                    var handle = new SpawnHandle(GameSessionSector.ClientSector, null, ship);
                    handle.SetPosition(position);
                    SpawnUtils.SetJumpIn(new List<OrbitObject> { ship }, handle);
                }
                onFinished?.Invoke(ship);
                return ship;
            }
        }

        public ShipHierarchy hierarchy = new ShipHierarchy();

        /// <summary>
        /// The kinds of slot that start active on the spawned ship.
        /// </summary>
        public ShipSlot.SlotType activeSlots;
    }
}
