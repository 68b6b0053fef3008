using UnityEngine;

/// <summary>
/// The client's running session as the analytics read it: the local player with the ship they
/// fly, and the lobby they are in.
/// </summary>
public class Core : MonoBehaviour
{
    public static Core instance;

    /// <summary>
    /// The local player; null before one has joined.
    /// </summary>
    public SessionPlayer Player;

    /// <summary>
    /// The lobby the player is in; null outside a lobby.
    /// </summary>
    public LobbyInfo Lobby;

    public void Awake()
    {
        instance = this;
    }

    public void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// A player of the session and the ship they fly; Ship is null while they fly none.
    /// </summary>
    public class SessionPlayer
    {
        public ShipInfo Ship;
    }

    /// <summary>
    /// A flown ship: its definition and which variant of it.
    /// </summary>
    public class ShipInfo
    {
        public ShipDefinition Definition;
        public GUIDUnion ShipVariantId;
    }

    public class ShipDefinition
    {
        public GUIDUnion GUID;
    }

    public class LobbyInfo
    {
        public GUIDUnion GUID;
    }
}
