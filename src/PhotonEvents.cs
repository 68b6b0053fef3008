using UnityEngine.Events;

/// <summary>
/// Game-wide events about the networked player ship, raised where the change happens.
/// </summary>
public static partial class PhotonEvents
{
    /// <summary>
    /// Raised with the ship each time a player ship is registered as the active one.
    /// </summary>
    public static readonly UnityEvent<PlayerShip> ACTIVE_PLAYER_SHIP_CHANGED = new UnityEvent<PlayerShip>();
}
