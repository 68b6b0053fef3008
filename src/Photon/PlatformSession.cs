using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PlatformAbstractionLayer;

/// <summary>
/// The platform's session (lobby) the player joined the game through. On this machine there is no
/// platform service behind it: the session keeps the lobby it was told to join or leave, and
/// raises its events as that state changes.
/// </summary>
public static class PlatformSession
{
    /// <summary>
    /// Empty when the game was not joined through a platform session.
    /// </summary>
    public static string PlatformSessionID = string.Empty;

    public static event Action OnPlatformDisconnect;
    public static event Action<string> OnPlatformSessionEntered;
    public static event Action<LobbyID, UserID?> OnLobbyEntered;
    public static event Action<bool, LobbyID> OnLobbyCreated;
    public static event Action<UserID, string> OnLobbyInvite;
    public static event Action<bool> OnGameSuspensionEvent;
    public static event Action<bool> OnJoinedLobbyAfterSuspension;
    public static event Action<bool> OnLoggedInStateChanged;

    public static SessionType SessionType { get; private set; } = SessionType.Offline;

    public static ConnectionState ConnectionState { get; private set; } = ConnectionState.Disconnected;

    /// <summary>
    /// The lobby last entered; empty while in none.
    /// </summary>
    public static LobbyID CurrentLobbyID { get; private set; }

    /// <summary>
    /// What the session was last started with; null before Init.
    /// </summary>
    public static InitInfo Info { get; private set; }

    private static readonly HashSet<UserID> _invitedUsers = new HashSet<UserID>();

    /// <summary>
    /// Starts the session for the given user: online when it always plays online, and connected.
    /// </summary>
    public static void Init(InitInfo info)
    {
        Info = info;
        SessionType = info != null && info.UlwaysOnline ? SessionType.Online : SessionType.Offline;
        ConnectionState = ConnectionState.Connected;
        OnLoggedInStateChanged?.Invoke(true);
    }

    /// <summary>
    /// Enters the given lobby; the entry (and its session id) is reported on the next frame, as a
    /// platform answers a join request. False, and nothing entered, for an empty id or while not
    /// connected.
    /// </summary>
    public static bool JoinLobby(LobbyID lobbyID)
    {
        if (!lobbyID.IsValid() || ConnectionState != ConnectionState.Connected)
        {
            return false;
        }

        CurrentLobbyID = lobbyID;
        PlatformSessionID = lobbyID.ToString();
        string sessionID = PlatformSessionID;
        Async.Timeout(() =>
        {
            OnLobbyEntered?.Invoke(lobbyID, null);
            OnPlatformSessionEntered?.Invoke(sessionID);
        }, 0);
        return true;
    }

    /// <summary>
    /// The platform's invite callback: the sender invites this user into the lobby of the given
    /// platform id.
    /// </summary>
    public static void ReceiveInvite(UserID sender, string platformLobbyID)
    {
        OnLobbyInvite?.Invoke(sender, platformLobbyID);
    }

    /// <summary>
    /// Enters the lobby of the given platform id.
    /// </summary>
    public static bool JoinLobby(string platformLobbyID)
    {
        return JoinLobby(new LobbyID(platformLobbyID));
    }

    /// <summary>
    /// Leaves the given lobby; false when it is not the one entered.
    /// </summary>
    public static Task<bool> LeaveLobby(LobbyID lobbyID)
    {
        if (!lobbyID.IsValid() || CurrentLobbyID != lobbyID)
        {
            return Task.FromResult(false);
        }

        CurrentLobbyID = default;
        PlatformSessionID = string.Empty;
        return Task.FromResult(true);
    }

    /// <summary>
    /// Invites the given user to the current lobby; the users invited are kept.
    /// </summary>
    public static void PromptInvite(UserID userID)
    {
        if (userID.IsValid())
        {
            _invitedUsers.Add(userID);
        }
    }

    /// <summary>
    /// Whether the platform shows the user online. There is no platform presence on this
    /// machine, so no user shows online.
    /// </summary>
    public static bool IsUserOnline(UserID userID)
    {
        return false;
    }
}
