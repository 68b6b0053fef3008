using System;
using UnityEngine;

namespace Client.Utils
{
    /// <summary>
    /// Warnings for the player's popup: Show hands the message key and its kind to whoever shows
    /// the popup (WarningShown), and logs it.
    /// </summary>
    public static class Warning
    {
        public static event Action<string, WarningType> WarningShown;

        public static void Show(string messageKey, WarningType type)
        {
            if (type == WarningType.Error)
            {
                Debug.LogWarning(messageKey);
            }
            else
            {
                Debug.Log(messageKey);
            }

            WarningShown?.Invoke(messageKey, type);
        }
    }
}
