namespace SYSALIN
{
    /// <summary>
    /// Short event logs with the object they came from.
    /// </summary>
    public static class MicroLogger
    {
        public static void Log(string message, UnityEngine.Object context)
        {
            UnityEngine.Debug.Log(message, context);
        }
    }
}
