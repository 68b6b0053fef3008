namespace ResourceAssets
{
    /// <summary>
    /// Checks on loaded asset data that fail at once, naming what was missing.
    /// </summary>
    public static class ARAssertV2
    {
        /// <summary>
        /// Throws when the value is null, or a destroyed engine object.
        /// </summary>
        public static void AgainstNullReference<T>(T value) where T : class
        {
            bool missing = value is UnityEngine.Object engineObject ? engineObject == null : value == null;
            if (missing)
            {
                throw new System.NullReferenceException($"A required {typeof(T).Name} reference is missing.");
            }
        }
    }
}
