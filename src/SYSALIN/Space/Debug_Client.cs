namespace SYSALIN.Space
{
    /// <summary>
    /// Log lines about this client's own objects.
    /// </summary>
    public static class Debug_Client
    {
        public static void LogSomething(string message)
        {
            UnityEngine.Debug.Log("[Client] " + message);
        }
    }
}
