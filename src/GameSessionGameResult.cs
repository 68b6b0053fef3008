using SYSALIN.Client;
using UnityEngine;

/// <summary>
/// The result of a game session: the session and the results of the game played in it.
/// </summary>
public class GameSessionGameResult : ScriptableObject
{
    public GameSession GameSession;

    public GameResults GameResults;

    public void Construct(GameSession gameSession, GameResults gameResults)
    {
        GameSession = gameSession;
        GameResults = gameResults;
    }
}
