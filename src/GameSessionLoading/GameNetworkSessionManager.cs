using RSG;
using RSG.Exceptions;
using SYSALIN.Client;

/// <summary>
/// Hosts and joins the networked game session: the room is on this machine, so hosting and joining
/// make the session the one the client plays and resolve at once; both are rejected when there is
/// no session.
/// </summary>
public static class GameNetworkSessionManager
{
    /// <summary>
    /// Hosts the session the client plays, or the one generated from <paramref name="preservedSession"/>
    /// when one is given; resolves with the session.
    /// </summary>
    public static IPromise<GameSession> HostGameSession(PreservedGameSession preservedSession)
    {
        var promise = new Promise<GameSession>();
        // A preserved session is hosted as the session it was saved from.
        if (preservedSession != null)
        {
            GameSessionManager.Instance.GameSession = preservedSession.GenerateGameSession();
        }

        GameSession session = ClientState.GameSession;
        if (session == null)
        {
            promise.Reject(new PromiseException("There is no game session to host."));
            return promise;
        }

        promise.Resolve(session);
        return promise;
    }

    /// <summary>
    /// Joins <paramref name="gameSession"/>, or the session the client plays when none is given.
    /// </summary>
    public static IPromise JoinGameSession(GameSession gameSession)
    {
        var promise = new Promise();
        GameSession session = gameSession ?? ClientState.GameSession;
        if (session == null)
        {
            promise.Reject(new PromiseException("There is no game session to join."));
            return promise;
        }

        ClientState.InitiateGameSession(session);
        promise.Resolve();
        return promise;
    }
}
