namespace SYSALIN
{
    /// <summary>
    /// The scene names the debug menus compare the active scene with; the main game scene's name
    /// is set by the game state machine that scene holds.
    /// </summary>
    public class SceneService
    {
        public static SceneService Get { get; } = new SceneService();

        public string MainGameSceneName { get; set; }
    }
}
