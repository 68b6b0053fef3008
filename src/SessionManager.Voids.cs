using System.Collections.Generic;
using Gameplay.NPC.AI;
using UnityEngine;

public partial class SessionManager
{
    private readonly Dictionary<Vector3Int, GameVoid> _gameVoids = new Dictionary<Vector3Int, GameVoid>();

    /// <summary>
    /// The sector the players are in (the client's sector).
    /// </summary>
    public GameSessionSector activeSector => GameSessionSector.ClientSector;

    /// <summary>
    /// The data of the session being played: its route and its coordinates in the grid of
    /// sectors.
    /// </summary>
    public GameSessionDataManager.SessionData SessionData => GameSessionDataManager.ActiveSession;

    /// <summary>
    /// The enemies' void jumps of the session, each with the jump running through it (null while
    /// none does).
    /// </summary>
    public readonly Dictionary<DataVoidJump, VoidJumpInstanceData> EnemyVoidJumpDictionary = new Dictionary<DataVoidJump, VoidJumpInstanceData>();

    /// <summary>
    /// The corners of the area where jumping ships come out in the active sector.
    /// </summary>
    public readonly List<Vector3> jumpSpawnPositions = new List<Vector3>();

    /// <summary>
    /// The void at those coordinates of the session's grid; an empty one is made and kept the
    /// first time it is asked for.
    /// </summary>
    public GameVoid GetGameVoidFromCoordinates(Vector3Int coordinates)
    {
        if (!_gameVoids.TryGetValue(coordinates, out GameVoid gameVoid))
        {
            gameVoid = new GameVoid(coordinates);
            _gameVoids.Add(coordinates, gameVoid);
        }
        return gameVoid;
    }
}
