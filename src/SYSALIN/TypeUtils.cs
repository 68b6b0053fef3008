namespace SYSALIN
{
    /// <summary>
    /// Helpers for comparing objects by identity and type.
    /// </summary>
    public static class TypeUtils
    {
        /// <summary>
        /// True when both references are the same behaviour (the same instance, or both null).
        /// </summary>
        public static bool SameBehaviour(object a, object b)
        {
            return ReferenceEquals(a, b);
        }
    }
}
