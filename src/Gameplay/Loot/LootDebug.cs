/*
 * A per-component logger that prefixes every line with its tag in brackets: tag Chest and message
 * opened give "[Chest] opened". Log and LogWarning write only while Enabled is true, and LogError
 * ignores the flag.
 */
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// The trace of a loot component: lines tagged with its name, written while enabled; errors
    /// are always written.
    /// </summary>
    public class LootDebug
    {
        public string Tag;
        /// <summary>
        /// Public and mutable, so logging can be switched on or off at any time after construction;
        /// it starts false unless the constructor is told otherwise.
        /// </summary>
        public bool Enabled;

        public LootDebug(string tag, bool enabled = false)
        {
            Tag = tag;
            Enabled = enabled;
        }

        public void Log(object message)
        {
            if (Enabled)
            {
                Debug.Log($"[{Tag}] {message}");
            }
        }

        public void LogWarning(object message)
        {
            if (Enabled)
            {
                Debug.LogWarning($"[{Tag}] {message}");
            }
        }

        /// <summary>
        /// The context overloads pass the object to Unity, so the log entry links to that object.
        /// </summary>
        public void LogWarning(object message, Object context)
        {
            if (Enabled)
            {
                Debug.LogWarning($"[{Tag}] {message}", context);
            }
        }

        public void LogError(object message)
        {
            Debug.LogError($"[{Tag}] {message}");
        }

        public void LogError(object message, Object context)
        {
            Debug.LogError($"[{Tag}] {message}", context);
        }
    }
}
