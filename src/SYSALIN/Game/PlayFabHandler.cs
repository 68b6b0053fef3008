using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// Game logs meant for the PlayFab backend; with no backend here they go to the console.
    /// </summary>
    public static class PlayFabHandler
    {
        public static void Log(string message)
        {
            Debug.Log("[PlayFab] " + message);
        }

        public static void LogError(string message)
        {
            Debug.LogError("[PlayFab] " + message);
        }
    }
}
