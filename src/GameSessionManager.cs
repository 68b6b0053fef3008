using Photon.Pun;
using ResourceAssets;
using ToolClasses;
using UnityEngine;

/// <summary>
/// Keeps the game session in play and what is handed to it when one starts: the ship, the quest,
/// or the preserved session to resume. Its spawner part ties the AI spawners to the
/// session's sectors.
/// </summary>
public partial class GameSessionManager : PunSingleton<GameSessionManager>
{
    /// <summary>
    /// The version a preserved session is stored under; a restore matches it against the client.
    /// </summary>
    public const string CLIENT_SESSION_VERSION = "1";

    public delegate PlayerShipRef getShipData();

    public delegate QuestAssetRef getQuestData();

    public delegate PreservedQuest getExistingSessionData();

    /// <summary>
    /// The session in play; null outside a game.
    /// </summary>
    public GameSession GameSession;

    public getShipData onShipAdded;

    public getQuestData onQuestStart;

    public getExistingSessionData onUseExisting;

    /// <summary>
    /// Set when the session was built from a preserved one rather than started fresh.
    /// </summary>
    public bool StartedFromPreserved;

    /// <summary>
    /// True when more than one player is in the room.
    /// </summary>
    public bool IsMultiplayerSession => PhotonNetwork.InRoom && PhotonNetwork.CurrentRoom.PlayerCount > 1;

    public static void AddConsoleMessage(string message)
    {
        Debug.Log($"[{nameof(GameSessionManager)}] {message}");
    }
}
