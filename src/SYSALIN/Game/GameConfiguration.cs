/*
 * Holds the values for physics layers and construction timings that are set in the inspector,
 * exposed through read-only properties. ConstructUtil.AnyObjectObstructsVolume removes the
 * collision, projectile, enemy ship, friendly ship, interactive object and volume effect layers
 * from its overlap mask, so colliders on those layers never block building.
 */
using System;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// Shared configuration of physics layers and construction timings.
    /// </summary>
    public class GameConfiguration : MonoBehaviour
    {
        public static readonly Vector3Int GridSize;

        /// <summary>
        /// Each value is a Unity layer index from 0 to 31 and is used as a shift in 1 &lt;&lt;
        /// layer to build masks.
        /// </summary>
        [SerializeField]
        [Layer]
        public int collisionLayer;

        [SerializeField]
        [Layer]
        public int enemyShipsLayer;

        [SerializeField]
        [Layer]
        public int projectilesLayer;

        [SerializeField]
        [Layer]
        public int friendlyShipsLayer;

        [SerializeField]
        [Layer]
        public int interactiveObjectsLayer;

        [SerializeField]
        [Layer]
        public int volumeEffectsLayer;

        /// <summary>
        /// Durations are plain floats as entered in the inspector; the code here does no range
        /// check.
        /// </summary>
        [SerializeField]
        public float buildBoxConstructDuration;

        [SerializeField]
        public float deconstructDuration;

        [SerializeField]
        public float upgradeDuration;

        public Type defaultCellType;
        public Type defaultWallType;

        public float BuildBoxConstructDuration => buildBoxConstructDuration;

        public float DeconstructDuration => deconstructDuration;

        public float UpgradeDuration => upgradeDuration;

        public int CollisionLayer => collisionLayer;

        public int ProjectilesLayer => projectilesLayer;

        public int FriendlyShipsLayer => friendlyShipsLayer;

        public int InteractiveObjectsLayer => interactiveObjectsLayer;

        public int VolumeEffectsLayer => volumeEffectsLayer;
    }
}
