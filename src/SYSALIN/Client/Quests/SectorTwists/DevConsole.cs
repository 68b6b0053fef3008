using System;

namespace SYSALIN.Game
{
    /// <summary>
    /// How a developer console message is reported.
    /// </summary>
    public enum DebugStatus
    {
        Info
    }

    /// <summary>
    /// The developer console: messages of the game's systems, written to the engine's log.
    /// </summary>
    public static class DevConsole
    {
        public static void Log(DebugStatus status, string message)
        {
            UnityEngine.Debug.Log($"[{status}] {message}");
        }

        public static void Log(Exception exception)
        {
            UnityEngine.Debug.LogException(exception);
        }
    }
}
