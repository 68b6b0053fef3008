using UnityEngine;

namespace header2
{
    /// <summary>
    /// Debug log lines in colour, for the swarm's state changes.
    /// </summary>
    public static class DebugUtility
    {
        public static void LogGreen(string message)
        {
            Debug.Log($"<color=green>{message}</color>");
        }
    }
}
