using SYSALIN.Game.Configuration;
using SYSALIN.Game.Scenarios;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Game
{
    public static class ConstructUtil
    {
        /// <summary>
        /// Shared buffer, so at most 20 overlaps are seen per query, and concurrent callers
        /// overwrite each other's results.
        /// </summary>
        public static Collider[] overlapColliders = new Collider[20];
        
        /// <summary>
        /// Used to determine if another thing is blocking a buildable area.
        /// </summary>
        /// Check if we our build volume is obstructed with any volumes.
        /// 
        /// We assume we get the position of our build position ie our BuildSocket in our hull.
        /// 
        /// With our position we call out to our physics engine and figure out if any volumes are in our position.
        /// 
        ///
        /// <param name="socket">Position is buildposition + additional geometry extents) the build area is filled or another physics volume is obstructing the volume )</param>
        public static bool AnyObjectObstructsVolume(BuildSocket socket, BuildBox buildBox = null)
        {
            // Exclude ignored layers - Add as needed.
            var sharedConfiguration = socket.ConsolidatedHull.BoundScenario.SharedConfiguration;
            // -1 sets every bit; the configured layers are then cleared so they never count as
            // obstructions.
            var layerMask = -1;
            layerMask &= ~(
                (1 << sharedConfiguration.CollisionLayer) |
                (1 << sharedConfiguration.ProjectilesLayer) |
                (1 << sharedConfiguration.enemyShipsLayer) |
                (1 << sharedConfiguration.FriendlyShipsLayer) |
                (1 << sharedConfiguration.InteractiveObjectsLayer) |
                (1 << sharedConfiguration.VolumeEffectsLayer)
            );

            var socketTransform = socket.transform;
            // The box is shrunk to 83% of a cell so that colliders in neighbouring cells touching
            // the edge are not counted.
            var size = socket.ConsolidatedHull.grid.cellSize * 0.83f;
            var position = socketTransform.position;
            
            int numColliders = Physics.OverlapBoxNonAlloc(position, size * 0.5f, overlapColliders,
                socketTransform.rotation, layerMask, QueryTriggerInteraction.Ignore);
            
            if (numColliders > 0)
            {
                for (int i = 0; i < numColliders; i++)
                {
                    var collider = overlapColliders[i];
                    if (collider.isTrigger)
                        continue;
                    
                    if (buildBox != null && collider.GetInstanceID() == buildBox.RayCollider.GetInstanceID())
                    {
                        continue;
                    }

                    return true;
                }
            }

            return false;
        }

        public static bool IsTakenover(CellModule module)
        {
            // Defaults to taken over, and stays so when the hull has no ship component.
            bool isTakenOver = true;
            if (
                module.ConsolidatedHull.ShipComponent != null &&
                !module.ConsolidatedHull.ShipComponent.IsTakenOver)
                isTakenOver = false;
            return isTakenOver;
        }
    }
}
