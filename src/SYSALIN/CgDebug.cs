namespace SYSALIN
{
    /// <summary>
    /// Logging for the game loop states: writes through UnityEngine.Debug with the channel tag
    /// (e.g. "OSES") in front of the message and the object concerned as the log's context.
    /// </summary>
    public static class CgDebug
    {
        public static void Log(string message, object context = null, string tag = null)
        {
            UnityEngine.Debug.Log(Format(tag, null, message), context as UnityEngine.Object);
        }

        /// <summary>
        /// Logs a call made on behalf of context; caller names the calling method when given.
        /// </summary>
        public static void LogCall(UnityEngine.Object context, string tag, string caller, string message)
        {
            UnityEngine.Debug.Log(Format(tag, string.IsNullOrEmpty(caller) ? (context != null ? context.name : null) : caller, message), context);
        }

        private static string Format(string tag, string caller, string message)
        {
            var prefix = string.IsNullOrEmpty(tag) ? "" : "[" + tag + "] ";
            if (!string.IsNullOrEmpty(caller))
                prefix += caller + ": ";
            return prefix + message;
        }
    }
}
