using Gameplay.SpacePlatforms;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Fallbacks for objects that find no platform in their own hierarchy.
    /// </summary>
    public static class PlatformPatch
    {
        /// <summary>
        /// The platform fixed in the void: the first platform in the scene that does not move.
        /// </summary>
        public static SpacePlatform GetVoidFixedPlatform(Component requester)
        {
            foreach (var platform in UnityEngine.Object.FindObjectsOfType<SpacePlatform>())
            {
                if (!(platform is MovingSpacePlatform)) return platform;
            }
            return null;
        }
    }
}
