namespace SYSALIN.Space
{
    /// <summary>
    /// Log lines about what objects send and receive over the network.
    /// </summary>
    public static class Debug_PhotonNetwork
    {
        public static void LogSomething(string message)
        {
            UnityEngine.Debug.Log("[Network] " + message);
        }
    }
}
