/// <summary>
/// Game-wide events and switches about the player's ship.
/// </summary>
public static partial class GameEvents
{
    /// <summary>
    /// Whether the player characters' footstep sounds play.
    /// </summary>
    public static readonly GameSwitch OnFootstepSounds = new GameSwitch(true);

    /// <summary>
    /// Raised when the player's ship is destroyed.
    /// </summary>
    public static readonly GameSignal OnPlayerShipDeath = new GameSignal();
}
