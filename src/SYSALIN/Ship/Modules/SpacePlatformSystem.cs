using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Finds the space platform a point belongs to.
    /// </summary>
    public class SpacePlatformSystem
    {
        public static SpacePlatformSystem Instance { get; } = new SpacePlatformSystem();

        /// <summary>
        /// The active platform closest to <paramref name="position"/>, or null when there is none.
        /// </summary>
        public SpacePlatform GetPlatformAtPosition(Vector3 position)
        {
            SpacePlatform closest = null;
            var closestDistance = float.MaxValue;
            foreach (var platform in UnityEngine.Object.FindObjectsOfType<SpacePlatform>())
            {
                var distance = (platform.transform.position - position).sqrMagnitude;
                if (distance < closestDistance)
                {
                    closest = platform;
                    closestDistance = distance;
                }
            }
            return closest;
        }
    }
}
