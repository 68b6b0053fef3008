namespace SYSALIN.Game
{
    /// <summary>
    /// The space hub scene, where players gather between sessions.
    /// </summary>
    public static class SpaceHubScene
    {
        /// <summary>
        /// The scene type SceneChangeManager.CurrentSceneType holds while the hub is loaded.
        /// </summary>
        public const string Type = "SpaceHub";
    }
}
