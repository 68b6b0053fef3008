namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The game's scene state as the player sees it: whether it is in limbo between scenes.
    /// </summary>
    public partial class SceneManager
    {
        public static SceneManager _instance;

        public static SceneManager I => _instance ??= new SceneManager();

        public bool IsInLimbo;
    }
}
