using SYSALIN.Game.Scenarios.Actions;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class NpcShooter
    {
        /// <summary>
        /// The asteroid environmental effects spawn.
        /// </summary>
        public Asteroid environmentalAsteroidPrefab;

        /// <summary>
        /// Spawns an environmental asteroid at <paramref name="position"/>, scaled by
        /// <paramref name="scale"/>; null when no asteroid prefab is set.
        /// </summary>
        public Asteroid SpawnEnvironmentalAsteroid(Vector3 position, float scale)
        {
            if (environmentalAsteroidPrefab == null)
            {
                return null;
            }

            var asteroid = Instantiate(environmentalAsteroidPrefab, position, Random.rotation);
            asteroid.transform.localScale *= scale;
            return asteroid;
        }
    }
}
