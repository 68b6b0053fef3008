using System;

/// <summary>
/// Pauses the game for a reason, telling the listeners.
/// </summary>
public static class GlobalPauseEvent
{
    public enum PauseReasons
    {
        LobbyLoadFromPause
    }

    public static event Action<PauseReasons> OnPause;

    public static void Trigger(PauseReasons reason)
    {
        GameStateManager.GameState.Paused = true;
        OnPause?.Invoke(reason);
    }
}
