using System.Collections.Generic;
using Gameplay.NPC.AI;
using Photon.Pun;
using ResourceAssets;
using ToolClasses;
using UnityEngine;

/// <summary>
/// Keeps the game session in play and what is handed to it when one starts: the ship, the quest,
/// or the preserved session to resume. Also ties the AI spawners to the session's sectors on every
/// client.
/// </summary>
public class GameSessionManager : PunSingleton<GameSessionManager>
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
    /// Spawners whose sector is gone; kept until a sector takes them again.
    /// </summary>
    public readonly List<Spawner> orphanedSpawners = new List<Spawner>();

    /// <summary>
    /// True when more than one player is in the room.
    /// </summary>
    public bool IsMultiplayerSession => PhotonNetwork.InRoom && PhotonNetwork.CurrentRoom.PlayerCount > 1;

    public static void AddConsoleMessage(string message)
    {
        Debug.Log($"[{nameof(GameSessionManager)}] {message}");
    }

    /// <summary>
    /// Makes the spawner one of the sector's spawners, taking it out of the orphans.
    /// </summary>
    public void AssignSpawnerToSector(Spawner spawner, GameSessionSector sector)
    {
        if (spawner == null || sector == null)
        {
            return;
        }

        orphanedSpawners.Remove(spawner);
        spawner.targetSector = sector;
        if (!sector.spawners.Contains(spawner))
        {
            sector.spawners.Add(spawner);
        }
    }

    /// <summary>
    /// Sends the assignment to every client through the manager's view of this id.
    /// </summary>
    public void RPC_AssignSpawnerToSector(int managerViewId, string sectorTag, int spawnerViewId)
    {
        var view = PhotonView.Find(managerViewId) ?? photonView;
        view.RPC(nameof(AssignSpawnerToSectorRPC), RpcTarget.All, sectorTag, spawnerViewId);
    }

    [PunRPC]
    public void AssignSpawnerToSectorRPC(string sectorTag, int spawnerViewId)
    {
        var spawnerView = PhotonView.Find(spawnerViewId);
        if (GameSession == null || spawnerView == null)
        {
            return;
        }

        foreach (var sector in GameSession.AvailableSectors.Values)
        {
            if (sector.GetSectorTag() == sectorTag)
            {
                AssignSpawnerToSector(spawnerView.GetComponent<Spawner>(), sector);
                return;
            }
        }
    }
}
