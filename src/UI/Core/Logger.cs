namespace UI.Core
{
    /// <summary>
    /// The UI's log calls, written to the engine's log at the matching level.
    /// </summary>
    public static class Logger
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
