using System;
using System.Collections.Generic;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Spawns the units asked for: each at its place and rotation, for its team, at its level
    /// with the session's spawn properties, and tells its listeners of each one.
    /// </summary>
    public static class NetworkSpawningManager
    {
        /// <summary>
        /// Draws the ids of spawned units.
        /// </summary>
        public static readonly Random Rand = new Random();

        /// <summary>
        /// The level key of a unit's instantiation data (see ILevelScalingObject.LoadLevelData).
        /// </summary>
        private const byte LevelKey = 14;

        /// <summary>
        /// Raised with each request once its unit is spawned.
        /// </summary>
        public static event Action<SpawnRequest, OrbitObject> OnSpawnRequested;

        /// <summary>
        /// Spawns the requested unit; null when its prefab makes none.
        /// </summary>
        public static OrbitObject SpawnUnit(SpawnRequest request)
        {
            var spawn = SpaceObjectPoolManager.Instance.GetPooledPrefabForAssetId(request.Prefab?.CloneStarObject)
                .GetInstanceSpawn(request.Position, request.Rotation.ToQuaternion());
            if (spawn?.controller is not OrbitObject unit)
            {
                return null;
            }

            unit.Faction = request.Team;
            if (unit is ILevelScalingObject levelScaling)
            {
                levelScaling.LoadLevelData(new Dictionary<byte, object> { [LevelKey] = request.Level });
            }
            GameSession.Instance?.ApplyGlobalOrbitObjectSpawnProperties(unit);
            OnSpawnRequested?.Invoke(request, unit);
            return unit;
        }
    }
}
