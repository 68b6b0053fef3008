using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// What the running build is configured for.
    /// </summary>
    public static class Configure
    {
        /// <summary>
        /// True on a phone or tablet build.
        /// </summary>
        public static bool PlatformMobile => Application.isMobilePlatform;
    }
}
