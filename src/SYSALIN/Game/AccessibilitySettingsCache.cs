using System;

namespace SYSALIN.Game
{
    /// <summary>
    /// The accessibility settings as last applied, and the notice that they changed.
    /// </summary>
    public static class AccessibilitySettingsCache
    {
        public static event Action OnSettingsChanged;

        public static bool UseColorBlindMode { get; set; }
    }
}
