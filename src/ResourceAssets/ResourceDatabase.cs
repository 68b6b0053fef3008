namespace ResourceAssets
{
    /// <summary>
    /// Looks up the display entries of resource assets.
    /// </summary>
    public static class ResourceDatabase
    {
        /// <summary>
        /// The context entry of an achievement; false when it has none.
        /// </summary>
        public static bool TryGetAchievementContext(AchievementDef def, out IResourceAssetContextInfo info)
        {
            info = def?.ContextInfo;
            return info != null;
        }
    }
}
