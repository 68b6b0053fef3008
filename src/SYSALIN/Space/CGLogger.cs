using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The game's error log: errors go to the engine console.
    /// </summary>
    public static class CGLogger
    {
        public static void LogError(string message)
        {
            Debug.LogError(message);
        }
    }
}
