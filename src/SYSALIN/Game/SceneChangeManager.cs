namespace SYSALIN.Game
{
    /// <summary>
    /// Which kind of scene the client is in: the type of the scene last loaded, as set by the code
    /// that changes scenes; null before any is set.
    /// </summary>
    public static class SceneChangeManager
    {
        public static string CurrentSceneType { get; set; }
    }
}
