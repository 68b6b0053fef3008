using SYSALIN.Graphics;
using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// Shared game services that missions look up: the local player's atmosphere tracker and the occlusion zones.
    /// </summary>
    public static class GameService
    {
        private static OcclusionZoneManager _occlusionZoneManager;

        /// <summary>
        /// The atmosphere tracker of the local player's character (null while there is none).
        /// </summary>
        public static CharacterAtmosphericDataTracker PlayerCharacterAtmosphericDataTracker
        {
            get
            {
                foreach (var tracker in UnityEngine.Object.FindObjectsOfType<CharacterAtmosphericDataTracker>())
                {
                    if (tracker._player != null && tracker._player.IsLocal)
                    {
                        return tracker;
                    }
                }

                return null;
            }
        }

        public static OcclusionZoneManager OcclusionZoneManager => _occlusionZoneManager ??= new OcclusionZoneManager();
    }
}
