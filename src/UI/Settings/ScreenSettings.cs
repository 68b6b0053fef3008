using System;
using System.Linq;
using UnityEngine;

namespace UI.Settings
{
    /// <summary>
    /// The displays the settings can choose from, read again on RefreshDisplays; DisplaysRefreshed
    /// tells when they changed.
    /// </summary>
    public static class ScreenSettings
    {
        public static Display[] Displays { get; private set; } = Array.Empty<Display>();

        public static event Action DisplaysRefreshed;

        public static void RefreshDisplays()
        {
            var displays = Display.displays ?? Array.Empty<Display>();
            bool changed = !displays.SequenceEqual(Displays);
            Displays = displays;
            if (changed)
                DisplaysRefreshed?.Invoke();
        }
    }
}
