using UnityEngine;

namespace UI.Ping
{
    /// <summary>
    /// Writes an entry of the game's own log kinds to the console, marked with its kind.
    /// </summary>
    public static class LogUtils
    {
        public static void Log(string message, LogType type)
        {
            Debug.Log($"[{type}] {message}");
        }
    }
}
