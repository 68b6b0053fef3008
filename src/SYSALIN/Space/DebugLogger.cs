using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Debug log split by feature: a message is written only while its feature flag is enabled.
    /// </summary>
    public static class DebugLogger
    {
        public enum FeatureFlag
        {
            BasicInfo,
            PhotonDataSync,
            DamageCalculation,
            Damage
        }

        /// <summary>
        /// The features whose messages are written; none by default.
        /// </summary>
        public static readonly System.Collections.Generic.HashSet<FeatureFlag> EnabledFlags = new System.Collections.Generic.HashSet<FeatureFlag>();

        public static void Log(FeatureFlag flag, string message)
        {
            if (EnabledFlags.Contains(flag))
            {
                Debug.Log($"[{flag}] {message}");
            }
        }
    }
}
