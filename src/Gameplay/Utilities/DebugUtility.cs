using UnityEngine;

namespace Gameplay.Utilities
{
    /// <summary>
    /// Logging helpers for gameplay components: messages name the object they came from.
    /// </summary>
    public static class DebugUtility
    {
        public static void LogErrorFormat(Object context, string format, params object[] args)
        {
            Debug.LogErrorFormat(context, format, args);
        }
    }
}
