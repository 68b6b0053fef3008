using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Finds the space platform the players are on.
    /// </summary>
    public static class CsManager
    {
        /// <summary>
        /// The platform the players are on: the station set, else the first station in the scene;
        /// null without one.
        /// </summary>
        public static Component GetSpacePlatform()
        {
            if (SpacePlatform != null)
                return SpacePlatform;
            return UnityEngine.Object.FindObjectOfType<CsStation>();
        }

        public static Component SpacePlatform;
    }
}
