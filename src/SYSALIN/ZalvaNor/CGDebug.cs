namespace SYSALIN.ZalvaNor.Logger
{
    /// <summary>
    /// Formatted warnings and errors of the game's data code, written through UnityEngine.Debug.
    /// </summary>
    public static class CGDebug
    {
        public static void LogWarning(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(Format(format, args));
        }

        public static void LogError(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(Format(format, args));
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
