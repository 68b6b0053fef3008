namespace VFX
{
    /// <summary>
    /// Presence checks on engine objects that an effect may or may not have been given.
    /// </summary>
    public static class TransformPresenceExtensions
    {
        /// <summary>
        /// True when the object is set and not destroyed.
        /// </summary>
        public static bool HasItemAny(this UnityEngine.Object obj)
        {
            return obj != null;
        }
    }
}
