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
                UnityEngine.Debug.Log($"[{flag}] {message}");
            }
        }

        /// <summary>
        /// A general debug message, written under <see cref="FeatureFlag.BasicInfo"/>.
        /// </summary>
        public static void Debug(string message)
        {
            Log(FeatureFlag.BasicInfo, message);
        }
    }
}
