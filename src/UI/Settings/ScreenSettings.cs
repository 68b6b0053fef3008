using System;
using UnityEngine;

namespace UI.Settings
{
    /// <summary>
    /// The displays the settings can choose from, read again on RefreshDisplays.
    /// </summary>
    public static class ScreenSettings
    {
        public static Display[] Displays { get; private set; } = Array.Empty<Display>();

        public static event Action DisplaysRefreshed;

        public static void RefreshDisplays()
        {
            Displays = Display.displays ?? Array.Empty<Display>();
            DisplaysRefreshed?.Invoke();
        }
    }
}
