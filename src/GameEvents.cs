using System;

/// <summary>
/// Events of the game as a whole; OnGameEnding is raised when a game is about to end.
/// </summary>
public static partial class GameEvents
{
    public static event Action OnGameEnding;

    public static void GameEnding()
    {
        OnGameEnding?.Invoke();
    }
}
