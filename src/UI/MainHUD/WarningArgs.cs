using System;
using UnityEngine;

namespace UI.MainHUD
{
    /// <summary>
    /// Warning messages for the HUD banner: the text, an icon and a duration in milliseconds
    /// (-1 for the banner's default).
    /// </summary>
    public static class WarningArgs
    {
        public static event Action<string, Sprite, int> OnWarningMessage;

        public static void Raise(string body, Sprite sprite = null, int overridenDurationMs = -1)
        {
            OnWarningMessage?.Invoke(body, sprite, overridenDurationMs);
        }
    }
}
