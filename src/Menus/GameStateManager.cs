/// <summary>
/// The game's global state as the menus see it.
/// </summary>
public static class GameStateManager
{
    public static readonly GlobalGameState GameState = new GlobalGameState();

    /// <summary>
    /// Whether the game is paused (by GlobalPauseEvent).
    /// </summary>
    public class GlobalGameState
    {
        public bool Paused;
    }
}
