using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// How far away a planet or asteroid counts as near enough to anchor to.
        /// </summary>
        public float NearbyAnchorRange = 1000f;

        /// <summary>
        /// The layers of the bodies the NPC has anchored to.
        /// </summary>
        public int SectorMask;

        /// <summary>
        /// The nearest planet within NearbyAnchorRange, or null; it looks through every orbit object
        /// in the scene.
        /// </summary>
        public OrbitObject CostlyGetNearbyPlanet()
        {
            OrbitObject nearest = null;
            float best = NearbyAnchorRange;
            foreach (var candidate in Object.FindObjectsOfType<OrbitObject>())
            {
                if (candidate == null || candidate.IsDestroyed || candidate.GetComponent<PlanetLogic>() == null)
                {
                    continue;
                }
                float distance = Vector3.Distance(candidate.transform.position, AgentPosition);
                if (distance <= best)
                {
                    best = distance;
                    nearest = candidate;
                }
            }
            return nearest;
        }

        /// <summary>
        /// The nearest asteroid within NearbyAnchorRange, or null; it looks through every asteroid
        /// in the scene.
        /// </summary>
        public OrbitObject CostlyGetNearbyAsteroid()
        {
            OrbitObject nearest = null;
            float best = NearbyAnchorRange;
            foreach (var candidate in Object.FindObjectsOfType<Asteroid>())
            {
                if (candidate == null || candidate.IsDestroyed)
                {
                    continue;
                }
                float distance = Vector3.Distance(candidate.transform.position, AgentPosition);
                if (distance <= best)
                {
                    best = distance;
                    nearest = candidate;
                }
            }
            return nearest;
        }
    }
}
