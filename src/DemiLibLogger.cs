namespace DemiLib
{
    /// <summary>
    /// The project's short log calls: UI traces and errors, written to the engine's log.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// A trace line from the UI.
        /// </summary>
        public static void TUI(object message)
        {
            UnityEngine.Debug.Log("[UI] " + message);
        }

        public static void LogE(object message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
