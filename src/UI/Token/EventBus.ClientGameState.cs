using System;
using SYSALIN.Game;

public static partial class EventBus
{
    /// <summary>
    /// Raised with the new state whenever the client's game state changes.
    /// </summary>
    public static event Action<ClientGameState> OnClientGameStateChanged;

    public static void RaiseClientGameStateChanged(ClientGameState state)
    {
        OnClientGameStateChanged?.Invoke(state);
    }
}
