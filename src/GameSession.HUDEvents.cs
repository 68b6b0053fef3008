using SYSALIN.Client.Player.Interactions;
using UnityEngine.Events;

/// <summary>
/// Session-wide events the HUD listens to.
/// </summary>
public partial class GameSession
{
    /// <summary>
    /// Raised with the local interaction mode once the game has loaded.
    /// </summary>
    public static readonly UnityEvent<InteractionMode> OnGameLoaded = new UnityEvent<InteractionMode>();

    /// <summary>
    /// Raised with the sector the session enters.
    /// </summary>
    public static readonly UnityEvent<GameSessionSector> Session_EnterSector = new UnityEvent<GameSessionSector>();
}
